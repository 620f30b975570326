/*
 * Shows a blocker object while input should be ignored: Block pushes a shared end time forward,
 * and each Update keeps the blocker active only until Time.time passes it.
 */
using UnityEngine;

public class InputBlockManager : MonoBehaviour {
	static InputBlockManager instance = null;
	[SerializeField] GameObject blocker;

	private float endtime;
	
	public static InputBlockManager Instance{
		get{
			if(instance == null){
				GameObject manager = GameObject.Find("Manager");
				if(manager == null){
					manager = new GameObject("Manager");
				}
				
				InputBlockManager tmp = manager.GetComponent<InputBlockManager>();
				if(tmp != null){
					instance = tmp;
				}else{
					instance = manager.AddComponent<InputBlockManager>();
				}
			}
			return instance;
		}
	}

	void Awake(){
		this.endtime = 0;
	}

	void Update(){
		blocker.SetActive(endtime > Time.time);
	}
	
	public bool isBlocking{ get{ return blocker.activeSelf; } }

	public void Block(float block_time){
		// Max keeps the later deadline, so a short block never shortens a longer active one.
		endtime = Mathf.Max(endtime, Time.time + block_time);
	}
}
