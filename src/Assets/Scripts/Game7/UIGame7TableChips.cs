/*
 * Drives the betting-table view for one of three layouts (24, 36 or 50) and forwards bet clicks
 * from that layout to UIGame7Root. Init must run first: it picks the active layout item, hides the
 * other two, and wires its click callbacks. Most later calls go through that item. TableTo3D
 * tweens or snaps the table images and the layout's two rects between a flat pose and a tilted 3D
 * pose with DOTween, and toggles the frame, shadow and mask objects to match. GetChipsImg chooses
 * a chip sprite for a bet total by comparing it with the current blind list.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7TableChips : MonoBehaviour
    {
        [SerializeField]
        private GameObject mTableMaskGo;
        [SerializeField]
        private GameObject mTableFrameGoH;
        [SerializeField]
        private GameObject mTableFrameGoV;
        [SerializeField]
        private GameObject mTableShaodwGo;
        [SerializeField]
        private UIGame7TableChipsItem mTableChipsItem24;
        [SerializeField]
        private UIGame7TableChipsItem mTableChipsItem36;
        [SerializeField]
        private UIGame7TableChipsItem mTableChipsItem50;
        [SerializeField]
        private RectTransform mTableImgH;
        [SerializeField]
        private RectTransform mTableImgV;
        [SerializeField]
        private GameObject mHighLightGo;
        [SerializeField]
        private Sprite[] mChipsSprite;
        [SerializeField]
        private Sprite mErrorBetSprite;
        [SerializeField]
        private Sprite mBlueBkgSprite;
        [SerializeField]
        private Sprite mBorderFullSprite;
        [SerializeField]
        private Sprite mBorderTornHSprite;
        [SerializeField]
        private Sprite mBorderTornVSprite;

        /// <summary>
        /// Set by Init to one of the three serialized layout items. It stays null until Init runs,
        /// so every method that uses it needs Init called first.
        /// </summary>
        private UIGame7TableChipsItem CurTableChipsItem;

        /// <summary>
        /// Each array holds the move, rotate and scale tweens, in that order, for one target.
        /// TableTo3DTween fills them and StopTween kills them.
        /// </summary>
        private Tweener[] TableTweenersH = new Tweener[3];
        private Tweener[] TableTweenersV = new Tweener[3];
        private Tweener[] TableChipsTweenersH = new Tweener[3];
        private Tweener[] TableChipsTweenersV = new Tweener[3];

        /// <summary>
        /// Drops references to the serialized objects and tween arrays when the component is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            mTableChipsItem24 = null;
            mTableChipsItem36 = null;
            mTableChipsItem50 = null;
            mTableImgH = null;
            mTableImgV = null;
            mChipsSprite = null;
            mErrorBetSprite = null;
            CurTableChipsItem = null;
            TableTweenersH = null;
            TableTweenersV = null;
            TableChipsTweenersH = null;
            TableChipsTweenersV = null;
            mHighLightGo = null;
            mTableMaskGo = null;
            mTableFrameGoH = null;
            mTableFrameGoV = null;
            mTableShaodwGo = null;
        }

        public void RemoveHighLight()
        {
            CurTableChipsItem.RemoveAllHighLight();
        }

        /// <summary>
        /// A negative id is logged and not sent, so only ids of zero or more reach the root.
        /// </summary>
        private void HanldeExternBetClick(int id)
        {
            if (id < 0)
            {
                Debug.LogError("bet index error : " + id);
            }
            else
            {
                UIGame7Root.Instance.SendExternClickBet(id);
            }
        }

        private void HandleNumberBetClick(int id)
        {
            if (id < 0)
            {
                Debug.LogError("bet index error : " + id);
            }
            else
            {
                UIGame7Root.Instance.SendNumberClickBet(id);
            }
        }

        /// <summary>
        /// StopTween runs first so a new transition starts from wherever an interrupted one
        /// stopped, instead of racing the old tweens on the same transforms. The flat pose is zero
        /// position, zero rotation and unit scale.
        /// </summary>
        public void TableTo3D(bool isTo3d, bool isTween)
        {
            StopTween();
            // The Vector2 values widen to Vector3 with z = 0, so the horizontal tilt has no z
            // rotation and all moves stay on the local z = 0 plane.
            Vector2 table3DPositionH = (isTo3d) ? UIGame7Config.Table3DPositionH : Vector2.zero;
            Vector2 table3DPositionV = (isTo3d) ? UIGame7Config.Table3DPositionV : Vector2.zero;
            Vector2 table3DRotationH = (isTo3d) ? UIGame7Config.Table3DRotationH : Vector2.zero;
            Vector3 table3DScaleH = (isTo3d) ? UIGame7Config.Table3DScaleH : Vector3.one;
            Vector3 table3DScaleV = (isTo3d) ? UIGame7Config.Table3DScaleV : Vector3.one;
            TableTo3DTween(mTableImgH, table3DPositionH, table3DRotationH, table3DScaleH, TableTweenersH, isTween);
            TableTo3DTween(CurTableChipsItem.GetHorizontalRect(), table3DPositionH, table3DRotationH, table3DScaleH, TableChipsTweenersH, isTween);
            // The vertical table and vertical chip rect get no rotation in either pose, only a
            // move and a scale.
            TableTo3DTween(mTableImgV, table3DPositionV, Vector3.zero, table3DScaleV, TableTweenersV, isTween);
            TableTo3DTween(CurTableChipsItem.GetVerticalRect(), table3DPositionV, Vector3.zero, table3DScaleV, TableChipsTweenersV, isTween);
            if (isTween)
            {
                // All twelve tweens share UIGame7Config.TweenTime, so the vertical chips' scale
                // tween, the last one created, marks the end of the transition. If a later
                // StopTween kills it first, this callback does not run, and the next TableTo3D
                // call sets the visibility instead.
                TableChipsTweenersV[2].OnComplete(delegate
                {
                    mTableFrameGoH.gameObject.SetActive(isTo3d);
                    mTableFrameGoV.gameObject.SetActive(isTo3d);
                    mTableShaodwGo.gameObject.SetActive(isTo3d);
                    // The mask is shown only in the flat pose, and the frames and shadow only in
                    // the 3D pose.
                    mTableMaskGo.gameObject.SetActive(!isTo3d);
                });
            }
            else
            {
                mTableFrameGoH.gameObject.SetActive(isTo3d);
                mTableFrameGoV.gameObject.SetActive(isTo3d);
                mTableShaodwGo.gameObject.SetActive(isTo3d);
                mTableMaskGo.gameObject.SetActive(!isTo3d);
            }

            // This call runs at once even when tweening, not after the tweens end.
            CurTableChipsItem.Set3DSpecialTransform(isTo3d);
        }

        private void TableTo3DTween(RectTransform rectT, Vector2 to3DPosition, Vector3 to3DRotation, Vector3 to3DScale, Tweener[] tweenArray, bool isTween)
        {
            if (isTween)
            {
                // Index order matters: StopTween kills by index, and TableTo3D hooks index 2 (the
                // scale tween).
                tweenArray[0] = rectT.DOLocalMove(to3DPosition, UIGame7Config.TweenTime);
                tweenArray[1] = rectT.DOLocalRotate(to3DRotation, UIGame7Config.TweenTime);
                tweenArray[2] = rectT.DOScale(to3DScale, UIGame7Config.TweenTime);
            }
            else
            {
                rectT.localPosition = to3DPosition;
                // Without tweening, the Euler angles are applied at once and the pose changes in a
                // single frame.
                rectT.localRotation = Quaternion.Euler(to3DRotation.x, to3DRotation.y, to3DRotation.z);
                rectT.localScale = to3DScale;
            }
        }

        private void StopTween()
        {
            // Kill(false) stops each tween where it is, without jumping it to its end value and
            // without firing its OnComplete.
            TableTweenersH[0].Kill(false);
            TableTweenersH[1].Kill(false);
            TableTweenersH[2].Kill(false);
            TableTweenersV[0].Kill(false);
            TableTweenersV[1].Kill(false);
            TableTweenersV[2].Kill(false);
            TableChipsTweenersH[0].Kill(false);
            TableChipsTweenersH[1].Kill(false);
            TableChipsTweenersH[2].Kill(false);
            TableChipsTweenersV[0].Kill(false);
            TableChipsTweenersV[1].Kill(false);
            TableChipsTweenersV[2].Kill(false);
        }

        /// <summary>
        /// The T36 layout uses the torn border sprites and hides the shadow image. Any type other
        /// than T24 or T36 falls through to the 50 layout.
        /// </summary>
        public void Init(enTableType type)
        {
            UIGame7TableChipsItem otherItem1 = null;
            UIGame7TableChipsItem otherItem2 = null;

            if (mTableFrameGoH && mTableFrameGoV)
            {
                Image image1 = mTableFrameGoH.transform.GetComponent<Image>();
                Image image2 = mTableFrameGoV.transform.GetComponent<Image>();

                Sprite sp1 = mBorderFullSprite;
                Sprite sp2 = mBorderFullSprite;
                if (type == enTableType.T36)
                {
                    sp1 = mBorderTornHSprite;
                    sp2 = mBorderTornVSprite;
                }

                if (image1)
                {
                    image1.sprite = sp1;
                }

                if (image2)
                {
                    image2.sprite = sp2;
                }
            }

            if (type == enTableType.T24)
            {
                CurTableChipsItem = mTableChipsItem24;
                otherItem1 = mTableChipsItem36;
                otherItem2 = mTableChipsItem50;
            }
            else if (type == enTableType.T36)
            {
                CurTableChipsItem = mTableChipsItem36;
                otherItem1 = mTableChipsItem24;
                otherItem2 = mTableChipsItem50;

                if (mTableShaodwGo)
                {
                    Image image = mTableShaodwGo.transform.GetComponent<Image>();
                    if (image)
                    {
                        // Only the Image component is turned off. TableTo3D later toggles the
                        // shadow GameObject, so the shadow stays invisible for T36 even in 3D.
                        image.enabled = false;
                    }
                }
            }
            else
            {
                CurTableChipsItem = mTableChipsItem50;
                otherItem1 = mTableChipsItem36;
                otherItem2 = mTableChipsItem24;
            }

            if (otherItem1 != null)
            {
                otherItem1.gameObject.SetActive(false);
            }

            if (otherItem2 != null)
            {
                otherItem2.gameObject.SetActive(false);
            }

            if (CurTableChipsItem != null)
            {
                // Scale is reset to 1 so a fresh Init starts from the flat size.
                CurTableChipsItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                CurTableChipsItem.gameObject.SetActive(true);
                CurTableChipsItem.Init();
                // The callbacks are assigned after the item's own Init.
                CurTableChipsItem.onNumberClickEvent = HandleNumberBetClick;
                CurTableChipsItem.onExternClickEvent = HanldeExternBetClick;
            }
        }

        public void SetValueHighLight(int highLightID)
        {
            // The one shared highlight object is handed to the active layout to place at
            // highLightID.
            CurTableChipsItem.SetHighLightImage(mHighLightGo, highLightID, true);
        }

        public void SetOneBet(int area, long allBet, long unconfirmedBet, long confirmedBet, bool isError = false)
        {
            CurTableChipsItem.SetOneBetCount(area, allBet, unconfirmedBet, confirmedBet, isError);
        }

        public void ClearAllChips()
        {
            CurTableChipsItem.ClearAllBet();
        }

        public void StartBet()
        {
            CurTableChipsItem.SetBetStatus(true);
        }

        public void StopBet()
        {
            CurTableChipsItem.SetBetStatus(false);
        }

        public void RemoveAllBlueImg()
        {
            CurTableChipsItem.RemoveAllBlueImg();
        }

        public void ShowTableMask()
        {
            mTableMaskGo.SetActive(true);
        }

        public void HideTableMask()
        {
            mTableMaskGo.SetActive(false);
        }

        public Sprite GetBlueSprite()
        {
            return mBlueBkgSprite;
        }

        /// <summary>
        /// An error returns the error sprite before anything else. With no blind list, or a total
        /// of zero, the first sprite is returned. A value of -1 for either bet counts as 0.
        /// </summary>
        public Sprite GetChipsImg(long unconfirmedBet, long confirmedBet, Image allBtnBgImg, bool isError = false)
        {
            if (isError)
            {
                return mErrorBetSprite;
            }

            int lastChipIndex = 0;
            for (int i = 0; i < mChipsSprite.Length; i++)
            {
                if (allBtnBgImg.sprite == mChipsSprite[i])
                {
                    lastChipIndex = i;
                    break;
                }
            }

            int targetChipSpriteIndex = -1;
            if (UIGame7Root.Instance.CurAllBlind == null)
            {
                return mChipsSprite[0];
            }

            unconfirmedBet = unconfirmedBet == -1 ? 0 : unconfirmedBet;
            confirmedBet = confirmedBet == -1 ? 0 : confirmedBet;

            long val = unconfirmedBet + confirmedBet;
            if (val == 0)
            {
                return mChipsSprite[0];
            }

            // A total below the smallest blind uses the last sprite.
            if (val < UIGame7Root.Instance.CurAllBlind[0])
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }

            bool isInbounds = true;

            if (UIGame7Root.Instance.CurAllBlind != null)
            {
                // Only blinds up to index Length - 2 are scanned, so the final blind entry is
                // never compared. For example, with blinds {10, 50, 100, 500}, i runs 0 to 1; a
                // total of 70 matches [50, 100) and gives index 1, while a total of 300 matches
                // nothing.
                for (int i = 0; i < UIGame7Root.Instance.CurAllBlind.Length - 2; i++)
                {
                    if (UIGame7Root.Instance.CurAllBlind[i] <= val && val < UIGame7Root.Instance.CurAllBlind[i + 1])
                    {
                        targetChipSpriteIndex = i;
                    }

                    // The flag drops if the current single-chip value equals one of the scanned
                    // blinds.
                    if (UIGame7Root.Instance.CurOneChips == UIGame7Root.Instance.CurAllBlind[i])
                    {
                        isInbounds = false;
                    }
                }

                // No bracket matched, so the total is at or above blind[Length - 2] and takes that
                // index. In the example, 300 gives index 2.
                targetChipSpriteIndex = targetChipSpriteIndex == -1 ? UIGame7Root.Instance.CurAllBlind.Length - 2 : targetChipSpriteIndex;

                if (UIGame7Root.Instance.CurOneChips == UIGame7Root.Instance.CurAllBlind[UIGame7Root.Instance.CurAllBlind.Length - 2])
                {
                    isInbounds = false;
                }
            }

            // The current chip value equals none of blind[0] through blind[Length - 2], so the
            // last sprite is used whatever the total. Otherwise, with the chip at 50 and a total
            // of 70, sprite 1 is returned.
            if (isInbounds)
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }

            return mChipsSprite[targetChipSpriteIndex];
        }
    }
}
