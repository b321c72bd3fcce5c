using UMP;
using UnityEngine;

namespace Game7
{
    // The live video of the draw: the media player plays the round's stream, and its sound plays through the audio
    // outputs while it plays.
    public class UIGame7LiveStream : MonoBehaviour
    {
        [SerializeField]
        private UniversalMediaPlayer mPlayer;
        [SerializeField]
        private AudioOutput[] mAudioOutputs;

        private AudioOutputGroup mAudio;

        public void MyStart()
        {
            // Must run before ReceiveVedioMsg. The group's Play and Stop follow the player's
            // playing and stopped events.
            mAudio = new AudioOutputGroup(mAudioOutputs);
            mPlayer.AddPlayingEvent(mAudio.Play);
            mPlayer.AddStoppedEvent(mAudio.Stop);
        }

        // The stream's address (none stops the video); play starts it.
        public void ReceiveVedioMsg(string address, bool play)
        {
            // The player is stopped only when the address is empty or different. Sending the
            // current address again does not stop it first.
            if (string.IsNullOrEmpty(address) || address != mPlayer.Path)
                mPlayer.Stop();
            if (string.IsNullOrEmpty(address))
                return;
            mPlayer.Path = address;
            if (play)
                mPlayer.Play();
        }
    }
}
