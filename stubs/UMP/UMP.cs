// A plain stand-in for Universal Media Player (UMP): a media player and audio outputs that keep their path and playing state
// but play nothing (there is no video or audio device here).
using System;
using UnityEngine;

namespace UMP
{
    /// <summary>Hands a player's PCM audio to an AudioSource. Nothing calls the filter listener here: there is no audio thread.</summary>
    [RequireComponent(typeof(AudioSource))]
    public class AudioOutput : MonoBehaviour
    {
        public enum AudioChannels { Both = 0, Left = 1, Right = 2 }

        [NonSerialized] AudioSource _audioSource;

        public int Id { get; private set; }
        public AudioSource AudioSource { get { return _audioSource != null ? _audioSource : (_audioSource = GetComponent<AudioSource>()); } }
        internal float[] Data { get; set; }
        internal event Action<int, float[], AudioChannels> AudioFilterReadListener;

        internal void Init()
        {
            Id = GetInstanceID();
            if (AudioSource != null) AudioSource.playOnAwake = false;
        }

        public void Play() { if (AudioSource != null) AudioSource.Play(); }
        public void Pause() { if (AudioSource != null) AudioSource.Pause(); }
        public void Stop() { if (AudioSource != null) AudioSource.Stop(); }
        public void RemoveAllListeners() { AudioFilterReadListener = null; }
    }

    /// <summary>A video player. Play with a Path set counts as playing; nothing is decoded or shown.</summary>
    public class UniversalMediaPlayer : MonoBehaviour
    {
        [SerializeField] string _path = "";
        [SerializeField] bool _autoPlay;
        [SerializeField] bool _loop;
        [SerializeField] bool _mute;
        [SerializeField] float _volume = 100f;
        [NonSerialized] Action playing, stopped;

        public string Path { get { return _path; } set { _path = value ?? ""; } }
        public bool AutoPlay { get { return _autoPlay; } set { _autoPlay = value; } }
        public bool Loop { get { return _loop; } set { _loop = value; } }
        public bool Mute { get { return _mute; } set { _mute = value; } }
        public float Volume { get { return _volume; } set { _volume = value; } }
        public bool IsPlaying { get; private set; }
        public bool IsReady { get; private set; }

        void Start() { if (_autoPlay && !string.IsNullOrEmpty(_path)) Play(); }
        void OnDestroy() { IsPlaying = false; }

        public void AddPlayingEvent(Action action) { playing += action; }
        public void AddStoppedEvent(Action action) { stopped += action; }
        public void Play()
        {
            if (string.IsNullOrEmpty(_path)) { Debug.LogWarning("UniversalMediaPlayer: no path to play"); return; }
            IsReady = true;
            if (IsPlaying) return;
            IsPlaying = true;
            playing?.Invoke();
        }

        public void Pause()
        {
            IsPlaying = false;
        }

        public void Stop()
        {
            bool was = IsPlaying || IsReady;
            IsPlaying = false;
            IsReady = false;
            if (was) stopped?.Invoke();
        }
    }
}
