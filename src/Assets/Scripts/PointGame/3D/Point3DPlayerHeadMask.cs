/*
 * Shows a countdown ring on a player's head. A caller passes the remaining and total time in
 * milliseconds. The component turns these into a start moment on Time.realtimeSinceStartup and
 * switches itself on. Each Update then recomputes the elapsed fraction, writes it to the
 * material's _Angle in degrees, and recolours the material by how far the countdown has run. A
 * timeout sound plays once when three seconds or less remain, and the object switches itself off
 * when time runs out or a reset arrives.
 */
using UnityEngine;


namespace PointGame
{
	public class Point3DPlayerHeadMask : MonoBehaviour {

        [SerializeField]
        Material m_HeadMaskMaterial;

        /// <summary>
        /// Realtime moment the countdown is treated as having begun, set back in time by the part
        /// already elapsed; reset writes -1.
        /// </summary>
        float mStartChangeTime; //开始转的时间
        float mTotalTime; //总得转的时间
        bool mIsStartFillAmount;

        /// <summary>
        /// True means the three-second warning must not play: set by resets and after the sound
        /// fires, cleared when a countdown starts.
        /// </summary>
        bool mIsPlayrLastThreeSound;
        
        /// <summary>
        /// Elapsed fraction of the countdown, 0 at start and 1 at expiry; it drives both the ring
        /// angle and the colour band.
        /// </summary>
        private float _curFillAmount = 1f;
        Coroutine mNoticCor;

       //***********************************************
		// Event
		//***********************************************
		public void OnEventReset()
		{
			mIsStartFillAmount = false;
            // Setting the guard here keeps a stale countdown from firing the warning sound.
            mIsPlayrLastThreeSound = true;
            gameObject.SetActive(false);

            mStartChangeTime = -1;

        }

        public void OnEventReset3D()
        {
            mIsStartFillAmount = false;
            mIsPlayrLastThreeSound = true;
            gameObject.SetActive(false);

            mStartChangeTime = -1;
        }

        void OnEventIconFillAmount3D()
        {
        }
        public void OnEventIconFillAmount3D(int leftTime, int totalTime)
        {
            // Example: leftTime 6000 and totalTime 10000 give a start 4 s in the past and
            // mTotalTime 10, so the ring resumes at 40 %.
            mStartChangeTime = Time.realtimeSinceStartup - (totalTime - leftTime) / 1000.0f;
            mTotalTime = totalTime / 1000.0f;

            gameObject.SetActive(true);
            gameObject.SetActive(true);

            // totalTime is a divisor here, so it is expected to be non-zero; 6000 of 10000 left
            // gives 0.4.
            _curFillAmount = 1 - (float)leftTime / totalTime * 1f;
            UpdateColor();

            mIsStartFillAmount = true;

            mIsPlayrLastThreeSound = false;
        }

        void OnEventUpdateIconFillAmount()
        {
            if (mIsStartFillAmount)
            {
                // Elapsed time beyond the total ends the countdown, and deactivating the object
                // also stops further Update calls.
                if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
                {
                    mIsStartFillAmount = false;
                    gameObject.SetActive(false);
                    gameObject.SetActive(false);
                    return;
                }

                _curFillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;

                UpdateColor();
                if(!mIsPlayrLastThreeSound && mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime) <= 3)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.DOMINO_TIME_OUT));
                    mIsPlayrLastThreeSound = true;
                }
            }
        }

        private void OnDestroy()
        {
            
        }

        /// <summary>
        /// Colour stops for the ring: red at the full end, yellow in the middle and blueColor at
        /// the start.
        /// </summary>
        static Color redColor = new Color(229 / 255f, 77 / 255f, 77 / 255f, 1);
        static Color yellowColor = new Color(234 / 255f, 222 / 255f, 62 / 255f, 1);
        static Color blueColor = new Color(97 / 255f, 236 / 255f, 110 / 255f, 1);

        /// <summary>
        /// Starts or resyncs a countdown from server times in milliseconds; calling it again
        /// mid-countdown simply re-anchors the start moment.
        /// </summary>
        public void OnEventIconFillAmount(int leftTime, int totalTime)
        {
            mStartChangeTime = Time.realtimeSinceStartup - (totalTime - leftTime) / 1000.0f;
            mTotalTime = totalTime / 1000.0f;

            gameObject.SetActive(true);
            gameObject.SetActive(true);

            _curFillAmount = 1 - (float)leftTime / totalTime * 1f;
            UpdateColor();

            mIsStartFillAmount = true;
            
            mIsPlayrLastThreeSound = false;
        }

        // Use this for initialization
        void Start () {
          
        }


        void OnEventResetPostion()
        {
            

        }

        /// <summary>
        /// Same colour and angle steps as UpdateColor.
        /// </summary>
        public void OnEventIconFillAmount3d()
        {
            if (m_HeadMaskMaterial != null)
            {
                m_HeadMaskMaterial.SetFloat("_Angle", _curFillAmount * 360);
            }

            if (_curFillAmount >= 0.75f)
            {
                // Red Empty
                m_HeadMaskMaterial.color = redColor;
            }
            else if (_curFillAmount >= 0.5f)
            {
                // Yellow Red
                m_HeadMaskMaterial.color = yellowColor;

                m_HeadMaskMaterial.color = Color.Lerp(yellowColor, redColor, _curFillAmount < 0.625f ? 0 : (_curFillAmount - 0.625f) * 8);
            }
            else
            {
                // Nothing Blue
                m_HeadMaskMaterial.color = blueColor;

                m_HeadMaskMaterial.color = Color.Lerp(blueColor, yellowColor, _curFillAmount < 0.25f ? 0 : (_curFillAmount - 0.25f) * 4);
            }
        }



        public void UpdateColor()
        {
            if (m_HeadMaskMaterial != null)
            {
                m_HeadMaskMaterial.SetFloat("_Angle", _curFillAmount * 360);
            }

            // Bands by fill: 0.75 or more is red; 0.5 to 0.75 holds yellow until 0.625 and then
            // blends to red over the next 0.125 (0.6875 gives t 0.5); below 0.5 it holds blueColor
            // until 0.25 and then blends to yellow (0.4 gives t 0.6).
            if (_curFillAmount >= 0.75f)
            {
                // Red Empty
                m_HeadMaskMaterial.color = redColor;
            }
            else if (_curFillAmount >= 0.5f)
            {
                // Yellow Red
                m_HeadMaskMaterial.color = yellowColor;

                m_HeadMaskMaterial.color = Color.Lerp(yellowColor, redColor, _curFillAmount < 0.625f ? 0 : (_curFillAmount - 0.625f) * 8);
            }
            else
            {
                // Nothing Blue
                m_HeadMaskMaterial.color = blueColor;

                m_HeadMaskMaterial.color = Color.Lerp(blueColor, yellowColor, _curFillAmount < 0.25f ? 0 : (_curFillAmount - 0.25f) * 4);
            }
        }
    
    
        // Update is called once per frame
        void Update () {

            if (mIsStartFillAmount)
            {
                if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
                {
                    mIsStartFillAmount = false;
                    gameObject.SetActive(false);
                    gameObject.SetActive(false);
                    return;
                }

                _curFillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;

                UpdateColor();
                // Remaining seconds are total minus elapsed; if a countdown starts with 3000 ms or
                // less left, the sound plays on the first frame.
                if (!mIsPlayrLastThreeSound && mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime) <= 3)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.DOMINO_TIME_OUT));
                    mIsPlayrLastThreeSound = true;
                }
            }
        }
    }
}
