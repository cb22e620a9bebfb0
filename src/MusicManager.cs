using UnityEngine;

public class MusicManager : MonoBehaviour
{
	public string[] Musics;

	private GameObject currentMusicObject = null;
	
	bool played = false;
	
	bool playing = false;

	float waitTime = -1;
	
	public int vTime;
	
	public MusicManager()
	{
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Waits waitTime seconds after a track ends before picking the next one; starts at -1 so
		// the first track is chosen at once.
		if (waitTime > 0)
		{
			waitTime -= Time.deltaTime;
			return;
		}
		
		if (currentMusicObject == null)
		{
			// Random index from 0 to Length-1; an empty list leaves nothing to index and throws.
			int i = Random.RandomRange(0, Musics.Length);
			currentMusicObject = ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefab(transform, string.Empty, "Prefabs/Music/"+Musics[i]);
			played = false;
		}
		else
		{
			AudioSource au = currentMusicObject.GetComponent<AudioSource>();
			if (au.isPlaying == false)
			{
				// Silence after Play means the track finished, so it goes back to the pool.
				if(played)
				{
					ObjPoolManager.mSingleInstance.RemoveObject(currentMusicObject);
					 
	                currentMusicObject = null;
	                 
	                waitTime = 5;
				}else
				{
					au.Play();
					played = true;
				}
			}
		}
	}
}
