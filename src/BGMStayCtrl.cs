/*
 * Starts the MasterAudio playlist named by MusicName a tenth of a second after Start, if no
 * playlist is playing or another one is loaded.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class BGMStayCtrl : MonoBehaviour {
	public string MusicName = "Cover";
	// Use this for initialization
	void Start () {		
		Invoke ("PlayBGM", 0.1f);
	}

	void PlayBGM()
	{
		if(MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing)
			MasterAudio.StartPlaylist(MusicName);

		if(MasterAudio.OnlyPlaylistController.PlaylistName != MusicName)
			MasterAudio.StartPlaylist(MusicName);
	}
}
