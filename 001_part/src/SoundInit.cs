/*
 * Starts one looping background track at volume 0.6 on the first Awake and keeps it across scenes.
 * The static AudioBegin flag makes later instances skip this.
 */
using UnityEngine;

public class SoundInit : MonoBehaviour {
	public AudioClip SoundClip;
	public static bool AudioBegin;
	private AudioSource SoundSource;
	
	void Awake()
	{
		if(!AudioBegin)
		{
			DontDestroyOnLoad(gameObject);
	        SoundSource = (AudioSource) gameObject.AddComponent(typeof ( AudioSource ));
	        SoundSource.loop = true;
	        SoundSource.clip = SoundClip;
	        SoundSource.volume = 0.6f;
	        SoundSource.Play();
			AudioBegin=true;
		}
	}
	
	void Start () {
	}
	
	void Update () {
	}
}
