// Stand-in for the Master Audio package (DarkTonic.MasterAudio): no sound output; it keeps which
// sounds and which playlist are playing, and the volumes in PlayerPrefs.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        // Names of the sounds playing now, for inspection.
        public static readonly List<string> PlayingSounds = new List<string>();
        public static PlaylistController OnlyPlaylistController { get; } = new PlaylistController();

        public static void PlaySound(string sType)
        {
            if (!PlayingSounds.Contains(sType)) PlayingSounds.Add(sType);
        }

        public static void StopAllOfSound(string sType)
        {
            PlayingSounds.Remove(sType);
        }

        public static void StopEverything()
        {
            PlayingSounds.Clear();
            OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Stopped;
        }

        public static void StartPlaylist(string playlistName)
        {
            OnlyPlaylistController.PlaylistName = playlistName;
            OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
        }
    }

    public class PlaylistController
    {
        public enum PlaylistStates { Stopped, Playing }
        public PlaylistStates PlaylistState { get; internal set; }
        public string PlaylistName { get; internal set; } = "";
    }

    public static class PersistentAudioSettings
    {
        public static float MixerVolume
        {
            get { return PlayerPrefs.GetFloat("MasterAudio_MixerVolume", 1); }
            set { PlayerPrefs.SetFloat("MasterAudio_MixerVolume", value); }
        }

        public static float MusicVolume
        {
            get { return PlayerPrefs.GetFloat("MasterAudio_MusicVolume", 1); }
            set { PlayerPrefs.SetFloat("MasterAudio_MusicVolume", value); }
        }
    }
}
