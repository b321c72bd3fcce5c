/*
 * Plays a list of sprites on the attached Image as a frame animation driven from Update, stepping
 * one frame whenever more than 1/FPS seconds have built up. The Play variants set the direction,
 * the ping-pong flag and whether frames resize the image. Update advances the index, handles the
 * ends by looping, bouncing or stopping, then shows the frame through UpdateSprite, which also
 * notifies curDelegete. A sound can be tied to one frame index, and Update plays it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UISpriteAnimation : MonoBehaviour
{
    public float FPS = 5;


    /// <summary>
    /// 动画的图片序列
    /// </summary>
    public List<Sprite> SpriteFrames;



    /// <summary>
    /// 直接创建动画时就开始播放
    /// </summary>
    public bool AutoPlay;
    /// <summary>
    /// 是否播放动画
    /// </summary>
    public bool IsPlaying = false;
    //-----------------------------------------------------
    //播放一次,倒序播放一次，交替进行。
    public bool startToEndToStart = false;
    /// <summary>
    /// 是否循环播放
    /// </summary>
    public bool Loop;//是否播放完再重头播放。
    /// <summary>
    /// 是否为正向播放
    /// </summary>
    public bool Foward = true;

    private Image _image;    //图片组件
    int _currIndex;         //当前正在播放的图片索引
    float _timer;           //计时器

	/// <summary>
	/// Frame index at which mPlaySoundPath is played. The value -1 means no sound, because the
	/// index is never negative when it is checked.
	/// </summary>
	private int mPlaySoundIndex = -1;
	private string mPlaySoundPath = string.Empty;

	/// <summary>
	/// 防止重新编辑后影响外部的参数设置,更新原图有新尺寸需求时将此标记设为FALSE(不知道有多少参数也就无法保留)
	/// </summary>
	private bool _bAutoNativeSize = true;

	/// <summary>
	/// 用于在某帧播放声音
	/// </summary>
	public void PlaySoundAtFrame(int index, string path)
	{
		mPlaySoundIndex = index;
		mPlaySoundPath = path;
	}

    void Awake()
    {
        _image = GetComponent<Image>();
    }


    /// <summary>
    /// Calling Play() with no arguments binds to the parameterless overload. That overload keeps
    /// the current frame index and turns ping-pong playback off.
    /// </summary>
    private void Start()
    {
        if (AutoPlay)
        {
            Play();
        }
        else
        {
            IsPlaying = false;
        }
    }

	public void Play ()
	{
		IsPlaying = true;
		Foward = true;
		startToEndToStart = false;
	}

    private void UpdateSprite(int _currIndex)
    {
        if (_image == null)
        {
            _image = GetComponent<Image>();

        }
        // SpriteFrames is indexed directly here. Stop, Reverse, ReversePlay and the Play overloads
        // that reset the index therefore need at least one frame; only Update checks for an empty
        // list.
        _image.sprite = SpriteFrames[_currIndex];
        if (_bAutoNativeSize)
        {
            _image.SetNativeSize();
        }

        if (curDelegete!=null)
        {
            curDelegete(_currIndex);
        }
    }

    /// <summary>
    /// 获取所有的动帧
    /// </summary>
    public int SpriteFramesNum
    {
        get { return SpriteFrames.Count; }
    }

    public delegate void updateDelegate(int _currIndex);

    public updateDelegate curDelegete;



    public void Stop()
    {
        _currIndex = 0;
        UpdateSprite(_currIndex);
        IsPlaying = false;
    }

    public void Reverse()
    {
        _currIndex = SpriteFrames.Count-1;
        UpdateSprite(_currIndex);
        IsPlaying = false;
    }

    /// <summary>
    /// Shows frame 0 and resumes forward playback, because the parameterless Play sets Foward to
    /// true.
    /// </summary>
    public void ReversePlay()
    {
        _currIndex = 0;
        UpdateSprite(_currIndex);
        Play();
    }

    public void PlayBackward()
    {
        IsPlaying = true;
        Foward = false;
        startToEndToStart = false;
    }


    /// <summary>
    /// Unlike the parameterless Play, this restarts from frame 0 and turns on ping-pong. Ping-pong
    /// only takes effect when Loop is also set.
    /// </summary>
    public void Play(bool bAutoNativeSize = true)
    {
        _bAutoNativeSize = bAutoNativeSize;
        _currIndex = 0;
        UpdateSprite(_currIndex);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = true;
    }


	/// <summary>
	/// Only stores the sound frame and its path; it does not start playback.
	/// </summary>
	public void Play(int index, string path)
	{
		mPlaySoundIndex = index;
		mPlaySoundPath = path;
	}

    public void PlayOnce(bool bAutoNativeSize = true)
    {
        _bAutoNativeSize = bAutoNativeSize;
        _currIndex = 0;
        UpdateSprite(_currIndex);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = false;
    }

    public void PlayToEnd(bool bAutoNativeSize = true)
    {
        _bAutoNativeSize = bAutoNativeSize;
        _currIndex = 0;
        UpdateSprite(_currIndex);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = false;
    }

    void Update()
    {
        if (IsPlaying == false || SpriteFramesNum == 0)
        {
            return;
        }

        _timer += Time.deltaTime;
        // The step interval comes from FPS: at 5 FPS, a step happens once the built-up time
        // exceeds 0.2 seconds. Resetting the timer to 0 drops any time beyond that.
        if (_timer > 1f / FPS)
        {
            _timer = 0;

			// The sound check runs before the index moves, so the sound fires on the tick that
			// leaves the frame with that index.
			if (_currIndex == mPlaySoundIndex)
			{
				SoundManager.GetInstance().PlayEffect(mPlaySoundPath);
			}

            if (Foward)//是否正向播放
            {
                _currIndex++;
            }
            else//反向播放
            {
                _currIndex--;
            }

            if (_currIndex >= SpriteFramesNum)
            {
                if (Loop)
                {
                    // Ping-pong bounce at the end: with 5 frames, stepping past index 4 gives 5,
                    // which is moved back to 3 and the direction flips, so the last frame is not
                    // shown twice.
                    if(startToEndToStart)
                    {
                        _currIndex = SpriteFramesNum - 2;
                        if (_currIndex < 0)
                        {
                            _currIndex=0;
                        }
                        Foward = !Foward;
                    }
                    else
                    {
                        _currIndex = 0;
                    }

                }
                else
                {
                    // Without Loop, the animation stops on the last frame shown and returns before
                    // UpdateSprite, so no callback fires for the out-of-range index.
                    IsPlaying = false;
                    return;
                }

            }
            else if (_currIndex < 0)
            {
                if (Loop)
                {
                    if (startToEndToStart)
                    {
                        // The matching bounce at the start: stepping below 0 resumes forward play
                        // at index 1, clamped to the last index when there is only one frame.
                        _currIndex = 1;
                        if (_currIndex >= SpriteFramesNum)
                        {
                            _currIndex = SpriteFramesNum - 1;
                        }
                        Foward = !Foward;
                    }
                    else
                    {
                        // Backward play without ping-pong wraps around to the last frame.
                        _currIndex = SpriteFramesNum - 1;
                    }
                }
                else
                {
                    IsPlaying = false;
                    return;
                }

            }

            UpdateSprite(_currIndex);
        }

    }

    public void Pause()
    {
        IsPlaying = false;
    }

    public void Continue()
    {
        if (!IsPlaying)
        {
            IsPlaying = true;
        }
    }

    public void SetColor(Color color)
    {
        if (_image != null)
        {
            _image.color = color;

        }
    }
}
