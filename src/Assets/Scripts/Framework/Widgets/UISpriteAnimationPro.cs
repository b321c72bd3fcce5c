/*
 * Frame-by-frame sprite animation on the attached Image, with the end behaviour chosen by flags.
 * Yoyo bounces between the ends; otherwise Loop wraps around; otherwise playback stops. Update
 * builds up time and steps the index once more than 1/FPS seconds have passed. It also plays an
 * optional sound tied to a frame index, resolves the ends, and shows the frame through
 * UpdateSprite, which calls curDelegete.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UISpriteAnimationPro : MonoBehaviour
{
    public float FPS = 5;
    
    /// <summary>
    /// 动画的图片序列
    /// </summary>
    public List<Sprite> SpriteFrames;


    /// <summary>
    /// 直接创建动画时是否播放
    /// </summary>
    public bool AutoPlay;
    /// <summary>
    /// 是否播放动画
    /// </summary>
    public bool IsPlaying = false;



    /// <summary>
    /// 是否循环播放
    /// </summary>
    public bool Loop;

    /// <summary>
    /// 回调函数。
    /// </summary>
    public delegate void updateDelegate(int _currIndex);
    /// <summary>
    /// Invoked with every index UpdateSprite shows, including the resets done by Stop, ToEnd,
    /// Restart and PlayReal.
    /// </summary>
    public updateDelegate curDelegete;
    /// <summary>
    /// 是否需要往复的序列动画
    /// </summary>
    public bool Yoyo;
    /// <summary>
    /// 是否为正向播放
    /// </summary>
    public bool Foward = true;
    
    
    private Image _image;    //图片组件
    int _currIndex;         //当前正在播放的图片索引
    float _timer;           //计时器
	private int mPlaySoundIndex = -1;
	private string mPlaySoundPath = string.Empty;

	/// <summary>
	/// 防止重新编辑后影响外部的参数设置,更新原图有新尺寸需求时将此标记设为FALSE(不知道有多少参数也就无法保留)
	/// </summary>
	private bool _bAutoNativeSize = true;
    
    /// <summary>
    /// Restart Animation
    /// </summary>
    public void Restart()
    {
        _currIndex = 0;
        UpdateSprite(_currIndex);
        Play();
    }

    /// <summary>
    /// Continue Animation
    /// </summary>
    public void Continue()
    {
        if(!IsPlaying)
        {
            IsPlaying = true;
        }
    }

    /// <summary>
    /// Play() here binds to the parameterless overload, which keeps the current index and only sets
    /// the forward direction.
    /// </summary>
    private void Start()
    {
        if(AutoPlay)
        {
            Play();
        }
        else
        {
            IsPlaying = false;
        }

    }

    public void Play()
    {
        IsPlaying = true;
        Foward = true;
    }
    public void Play(int index, string path)
    {
        mPlaySoundIndex = index;
        mPlaySoundPath = path;
    }

    /// <summary>
    /// The native-size flag set here applies to every later frame as well as the first, and
    /// playback starts forward from frame 0.
    /// </summary>
    public void Play(bool bAutoNativeSize = true)
    {
        _currIndex = 0;
        _bAutoNativeSize = bAutoNativeSize;
        UpdateSprite(_currIndex);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
    }

    void Awake()
    {
        _image = GetComponent<Image>();
    }


    /// <summary>
    /// 重播动画,实际播放
    /// </summary>
    public void PlayReal()
    {
        _currIndex = 0;
        UpdateSprite(_currIndex);
        Play();
    }

    /// <summary>
    /// 帧数总和
    /// </summary>
    public int SpriteFramesNum
    {
        get { return SpriteFrames.Count; }
    }

	/// 倒序播放(无真倒序更新图片)
	public void ReversePlay()
	{
		// Only flips the direction. The frame on screen stays the same until Update steps
		// backwards from the current index.
		IsPlaying = true;
		Foward = false;
	}


    public void Stop()
    {
        _currIndex = 0;
        UpdateSprite(_currIndex);
        IsPlaying = false;
    }

	/// <summary>
	/// 直接跳帧到最后一帧
	/// </summary>
	public void ToEnd()
	{
		// Shows the last frame and stops. SpriteFrames must be non-empty here, as in every method
		// that calls UpdateSprite.
		_currIndex = SpriteFrames.Count - 1;
		UpdateSprite(_currIndex);
		IsPlaying = false;
	}

	void UpdateSprite(int _currIndex)
    {
        if (_image == null)
        {
            _image = GetComponent<Image>();

        }
        _image.sprite = SpriteFrames[_currIndex];
		if (_bAutoNativeSize)
		{
			_image.SetNativeSize();
		}

        if (curDelegete!= null)
        {
            curDelegete(_currIndex);
        }
    }


    void Update()
    {
        if (IsPlaying == false || SpriteFramesNum == 0)
        {
            return;
        }
        
        _timer += Time.deltaTime;
        if (_timer > 1f / FPS)//下一帧的时间到达
        {
            _timer = 0;

			// Checked before the index moves, so the sound plays on the tick that leaves that
			// frame.
			if (_currIndex == mPlaySoundIndex)
			{
				SoundManager.GetInstance().PlayEffect(mPlaySoundPath);
			}

            if (Foward) //是否正向
            {
                _currIndex++;
            }
            else
            {
                _currIndex--;
            }

            // Yoyo is checked before Loop, so when both are set the animation bounces. With 4
            // frames, stepping to 4 goes back to index 2 and plays backwards; Mathf.Max keeps a
            // single-frame list at 0.
            if (_currIndex >= SpriteFramesNum)
            {
                if (Yoyo)
                {
                    _currIndex = Mathf.Max(SpriteFramesNum - 2, 0);
                    Foward = false;
                }
                else if (Loop)
                {
                    _currIndex = 0;
                }
                else
                {
                    IsPlaying = false;
                    return;
                }
            }
            else if (_currIndex < 0)
            {
                if (Yoyo )
                {
                    // At the start, Yoyo resumes forward play at index 1, or at 0 when there is
                    // only one frame.
                    _currIndex = Mathf.Min(1, SpriteFramesNum - 1);
                    Foward = true;
                }
                else if (Loop)
                {
                    _currIndex = SpriteFramesNum - 1;
                }
                else
                {
                    // With neither Yoyo nor Loop set, playback stops on the frame already shown
                    // and skips UpdateSprite.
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

    public void SetColor(Color color)
    {
        if (_image !=null)
        {
            _image.color = color;

        }
    }
}
