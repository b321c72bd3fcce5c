/*
 * Drives an array of AudioOutput objects as one unit: it starts, pauses and stops playback,
 * attaches or clears filter-read listeners, and hands PCM sample buffers to the output whose Id
 * matches a player id. Nearly every member first checks that the array is non-null and that
 * AreAllConnected holds, so one null output or one output without an AudioSource makes the whole
 * group do nothing. The check is repeated on each call, so the group acts on the outputs as they
 * are at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UMP;
using UnityEngine;

internal class AudioOutputGroup
{
    /// <summary>
    /// Stored as passed to the constructor, not copied. When it is null, every action is skipped.
    /// </summary>
    private AudioOutput[] _audioOutputs;

    /// <summary>
    /// Returns at the first output whose Id equals playerId, so only the earliest of several
    /// outputs with the same Id gets the buffer. For example, with Ids {1, 2} and playerId 3 the
    /// loop finds nothing and the result is false. The result is also false when the group is not
    /// fully connected.
    /// </summary>
    public bool SetPcmData(int playerId, float[] data)
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                if (_source.Id == playerId)
                {
                    _source.Data = data;
                    return true;
                }
            }
        }
        return false;
    }

    public void Pause()
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                _source.Pause();
            }
        }
    }

    public void Stop2()
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                _source.Stop();
            }
        }
    }

    /// <summary>
    /// Subscribes with +=, so passing the same delegate twice registers it twice and it runs twice
    /// per callback. Nothing is subscribed while any output is unconnected, so outputs must be
    /// connected before this call.
    /// </summary>
    public void AddOnAudioFilterWrite(Action<int, float[], AudioOutput.AudioChannels> pAction)
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                _source.AudioFilterReadListener += pAction;
            }
        }
    }

    public void Stop()
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                _source.Stop();
            }
        }
    }

    /// <summary>
    /// Subscribes with += under the same connection check as AddOnAudioFilterWrite.
    /// </summary>
    public void Set_Ple_OnAudioFilterWrite(Action<int, float[], AudioOutput.AudioChannels> func)
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                _source.AudioFilterReadListener += func;
            }
        }
    }

    /// <summary>
    /// True for a null or empty array because the loop never runs. False as soon as any element or
    /// its AudioSource is null.
    /// </summary>
    public bool Ple_All_Connected
    {
        get
        {
            if (this._audioOutputs != null)
            {
                foreach (AudioOutput aout in this._audioOutputs)
                {
                    if (aout == null || aout.AudioSource == null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Setting Data to null on each output makes AllHavePcmData false afterwards, provided the
    /// group has at least one output.
    /// </summary>
    public void RemovePcmProvider()
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                _source.Data = null;
            }
        }
    }

    public void Play2()
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                _source.Play();
            }
        }
    }

    public void UnwireEvents()
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                _source.RemoveAllListeners();
            }
        }
    }

    public void ClearPcmData()
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                _source.Data = null;
            }
        }
    }

    /// <summary>
    /// Also true when the array is null or empty, or when the group is not connected, because the
    /// loop is then skipped. A true result alone does not prove that any data is present.
    /// </summary>
    public bool Ple_All_PcmProvider2
    {
        get
        {
            if (this._audioOutputs != null && this.AreAllConnected)
            {
                foreach (AudioOutput _source in this._audioOutputs)
                {
                    if (_source.Data == null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Returns the internal array itself, so writes into it change the group.
    /// </summary>
    public AudioOutput[] Ple_AudioOutputs
    {
        get { return this._audioOutputs; }
    }

    public bool AllHavePcmData
    {
        get
        {
            if (this._audioOutputs != null && this.AreAllConnected)
            {
                foreach (AudioOutput _source in this._audioOutputs)
                {
                    if (_source.Data == null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    public AudioOutput[] AudioOutputs
    {
        get { return this._audioOutputs; }
    }

    /// <summary>
    /// Builds a new array on every read. It is empty rather than null when the group is null or not
    /// connected, so callers can loop over it without checks.
    /// </summary>
    public AudioSource[] AudioSources
    {
        get
        {
            var collection = new List<AudioSource>();
            if (this._audioOutputs != null && this.AreAllConnected)
            {
                foreach (AudioOutput aout in this._audioOutputs)
                {
                    collection.Add(aout.AudioSource);
                }
            }
            return collection.ToArray();
        }
    }

    /// <summary>
    /// For example, with Ids {4, 4} and playerId 4, only the first output receives data and the
    /// method returns true.
    /// </summary>
    public bool SetPcmDataIfPlayerIdMatches(int playerId, float[] data)
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                if (_source.Id == playerId)
                {
                    _source.Data = data;
                    return true;
                }
            }
        }
        return false;
    }

    public void Play()
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                _source.Play();
            }
        }
    }

    /// <summary>
    /// If any output lacks an AudioSource at this point, no output is initialized by this
    /// constructor. Later calls do not retry Init.
    /// </summary>
    public AudioOutputGroup(AudioOutput[] audios)
    {
        this._audioOutputs = audios;
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                _source.Init();
            }
        }
    }

    public void RemoveAllListeners2()
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                _source.RemoveAllListeners();
            }
        }
    }

    public AudioSource[] AudioSources2
    {
        get
        {
            var collection = new List<AudioSource>();
            if (this._audioOutputs != null && this.AreAllConnected)
            {
                foreach (AudioOutput aout in this._audioOutputs)
                {
                    collection.Add(aout.AudioSource);
                }
            }
            return collection.ToArray();
        }
    }

    public void PauseIt()
    {
        if (this._audioOutputs != null && this.AreAllConnected)
        {
            foreach (AudioOutput _source in this._audioOutputs)
            {
                _source.Pause();
            }
        }
    }

    /// <summary>
    /// This check gates every other member. For example, with outputs [a, b] where b.AudioSource is
    /// null, the result is false and Play, Stop and SetPcmData all do nothing.
    /// </summary>
    public bool AreAllConnected
    {
        get
        {
            if (this._audioOutputs != null)
            {
                foreach (AudioOutput aout in this._audioOutputs)
                {
                    if (aout == null || aout.AudioSource == null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
