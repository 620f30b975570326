// Stand-in for JuicedText, the text-reveal component of a third-party UI package that no registry
// serves. It sits on the object of the Text it reveals; a reveal lasts `duration` seconds of the
// engine's clock.
using UnityEngine;

public class JuicedText : MonoBehaviour
{
	[SerializeField] float duration = 1f;
	float endTime = float.MinValue;

	public bool IsPlaying { get { return Time.time < endTime; } }

	public void Play(bool fromBeginning) { endTime = Time.time + duration; }

	public void Complete() { endTime = float.MinValue; }
}
