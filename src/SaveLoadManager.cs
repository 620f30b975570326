/*
 * Persists three serializable data objects (flow, archive and sound) as separate binary files
 * under Application.persistentDataPath using BinaryFormatter. Awake registers the static current
 * reference and loads each file that exists, so the fields keep their fresh default instances when
 * a file is absent. Other components read and change the public fields directly, then call the
 * matching Save method to write them.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class SaveLoadManager : MonoBehaviour {

	public static SaveLoadManager current;

	private void Awake()
	{
		// Set before loading so other code's Awake or Start can reach current; SoundManager.Start
		// reads soundData through it.
		current = this;
		LoadArchiveData ();
        LoadFlowData();
        LoadSoundData();
    }

	public void SaveFlowData()
	{
		BinaryFormatter bf = new BinaryFormatter();
		// File.Create overwrites any existing save, so each save replaces the whole file with the
		// current object.
		FileStream file = System.IO.File.Create (Application.persistentDataPath + "/FlowData.dat");

		bf.Serialize (file, flowData);
		file.Close ();
	}

	public void SaveArchiveData()
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = System.IO.File.Create (Application.persistentDataPath + "/ArchiveData.dat");

		bf.Serialize (file, archiveData);
		file.Close ();
	}

    public void SaveSoundData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = System.IO.File.Create(Application.persistentDataPath + "/SoundData.dat");

        bf.Serialize(file, soundData);
        file.Close();
    }

    public void LoadFlowData()
	{
		// Without a file nothing happens and the current flowData stays in place; with one, the
		// deserialized object replaces it.
		if (ifExistFlowData ()) 
		{
			BinaryFormatter bf = new BinaryFormatter ();
			using FileStream file = System.IO.File.Open (Application.persistentDataPath + "/FlowData.dat", FileMode.Open);
			flowData = (FlowData)bf.Deserialize (file);
		}
	}

	public void LoadArchiveData()
	{
		if (ifExistArchiveData ()) 
		{
			BinaryFormatter bf = new BinaryFormatter ();
			using FileStream file = System.IO.File.Open (Application.persistentDataPath + "/ArchiveData.dat", FileMode.Open);
			archiveData = (ArchiveData)bf.Deserialize (file);
		}
	}

    public void LoadSoundData()
    {
        if (ifExistSoundData())
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream file = System.IO.File.Open(Application.persistentDataPath + "/SoundData.dat", FileMode.Open);
            soundData = (SoundData)bf.Deserialize(file);
        }
    }

    public void DeleteFlowData()
	{
		// Flow data is the only save with a delete method here; the archive and sound files
		// remain.
		if (ifExistFlowData ()) 
		{
			System.IO.File.Delete (Application.persistentDataPath + "/FlowData.dat");
		}
	}

	public bool ifExistFlowData()
	{
		return System.IO.File.Exists (Application.persistentDataPath + "/FlowData.dat");
	}

	public bool ifExistArchiveData()
	{
		return System.IO.File.Exists (Application.persistentDataPath + "/ArchiveData.dat");
	}

    public bool ifExistSoundData()
    {
        return System.IO.File.Exists(Application.persistentDataPath + "/SoundData.dat");
    }

    /// <summary>
    /// These are initialized before Awake runs, so the defaults remain whenever a file is missing.
    /// </summary>
    public FlowData flowData = new FlowData ();
	public ArchiveData archiveData = new ArchiveData();
    public SoundData soundData = new SoundData();
}
