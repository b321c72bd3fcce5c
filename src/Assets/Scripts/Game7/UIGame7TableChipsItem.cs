/*
 * Drives one betting table layout in Unity. Each position has a number or outer button, kept in a
 * horizontal and a vertical array, plus matching lighting overlays. The class attaches click and
 * press handlers to these buttons and redraws their chip sprites, amount labels, blue press
 * overlays and pulsing highlights. Positions share one index space: number buttons use their array
 * slot, outer bets use enExternalType values 60 to 80, and an outer slot equals its value minus
 * 60. Init must run once to attach listeners and blank every button. SetBetStatus then gates
 * clicks, which are forwarded through onNumberClickEvent and onExternClickEvent.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// Must sit below a UIGame7TableChips component, because ChangeButtonImage and SetBlueImageShow
    /// get the chip and blue sprites from GetComponentInParent&lt;UIGame7TableChips&gt;() without a
    /// null check.
    /// </summary>
    public class UIGame7TableChipsItem : MonoBehaviour
    {
        /// <summary>
        /// Callback signature that carries a 1-based number for number clicks, or an enExternalType
        /// value for outer clicks.
        /// </summary>
        public delegate void OnClickDelegate(int a);

        /// <summary>
        /// 筹码区域水平大按钮
        /// </summary>
        [SerializeField]
        private Button[] mTableNumberChipsBtnHorizontal;

        /// <summary>
        /// 筹码区域垂直小按钮
        /// </summary>
        [SerializeField]
        private Button[] mTableNumberChipsBtnVertical;

        /// <summary>
        /// 筹码区域外围水平大按钮
        /// </summary>
        [SerializeField]
        private Button[] mTableExternalBtnHorizontal;

        /// <summary>
        /// 筹码区域外围垂直小按钮
        /// </summary>
        [SerializeField]
        private Button[] mTableExternalBtnVertical;

        /// <summary>
        /// 筹码区域水平大按钮Image
        /// </summary>
        [SerializeField]
        private Transform[] mTableNumberChipsBtnHorizontalForLighting;

        /// <summary>
        /// 筹码区域垂直小按钮Image
        /// </summary>
        [SerializeField]
        private Transform[] mTableNumberChipsBtnVerticalForLighting;

        /// <summary>
        /// 筹码区域外围水平大按钮Image
        /// </summary>
        [SerializeField]
        private Transform[] mTableExternalBtnHorizontalForLighting;

        /// <summary>
        /// 筹码区域外围垂直小按钮Image
        /// </summary>
        [SerializeField]
        private Transform[] mTableExternalBtnVerticalForLighting;

        /// <summary>
        /// 是否可以点击
        /// </summary>
        bool IsCanClick;

        /// <summary>
        /// 目前下注筹码的大小数量
        /// </summary>
        long CurWillBetChipsCount;

        /// <summary>
        /// These hold only the scale and alpha loops of the most recently created pulse.
        /// SetHighLightImageShow overwrites them on each new pulse, and kills whichever pair they
        /// hold when any target is hidden.
        /// </summary>
        DG.Tweening.Tweener ShanShuoTweener1;
        DG.Tweening.Tweener ShanShuoTweener2;

        /// <summary>
        /// The ordinals double as indexes into a button's GetComponentsInChildren&lt;Text&gt;()
        /// result, so the three labels must appear in the hierarchy in this order: total,
        /// unconfirmed, confirmed.
        /// </summary>
        enum enTableTextType
        {
            Overall,
            Uncomfirmed,
            Comfirmed,
        }

        /// <summary>
        /// Raised with the enExternalType value (60 to 80) of a clicked outer button, and only
        /// while IsCanClick is true.
        /// </summary>
        public UIGame7TableChipsItem.OnClickDelegate onExternClickEvent;

        /// <summary>
        /// Raised with the 1-based number of a clicked number button, which is its array slot plus
        /// one; slot 0 reports 1.
        /// </summary>
        public UIGame7TableChipsItem.OnClickDelegate onNumberClickEvent;

        /// <summary>
        /// 设置隐藏光圈
        /// </summary>
        /// <param name="targetGb"></param>
        /// <param name="index"></param>
        /// <param name="state"></param>
        public void SetHighLightImage(GameObject targetGb, int index, bool state)
        {
            // Valid positions are number slots 0 to Length-1 and outer values 60 to 80. An index
            // of 81 or more is logged as an error. Negative values, and values between the last
            // number slot and 60, fall through silently.
            if (index >= 81)
            {
                Debug.LogError("one bet out of range");
                return;
            }

            if (index < 0)
            {
                return;
            }

            // A number position lights both the vertical and the horizontal overlay of the same
            // slot, so the two layouts always show the same state.
            if (index < mTableNumberChipsBtnHorizontal.Length)
            {
                SetHighLightImageShow(mTableNumberChipsBtnVerticalForLighting[index].GetComponent<RectTransform>(), targetGb, state);
                SetHighLightImageShow(mTableNumberChipsBtnHorizontalForLighting[index].GetComponent<RectTransform>(), targetGb, state);
            }
            else if (index > 59 && index < 81)
            {
                // Converts the enum value to an outer array slot, e.g. 62 becomes slot 2.
                int outIndex = GetIndexFromExternalType((enExternalType)index);
                SetHighLightImageShow(mTableExternalBtnHorizontalForLighting[outIndex].GetComponent<RectTransform>(), targetGb, state);
                SetHighLightImageShow(mTableExternalBtnVerticalForLighting[outIndex].GetComponent<RectTransform>(), targetGb, state);
            }
        }

        /// <summary>
        /// 点击按钮事件
        /// </summary>
        /// <param name="a"></param>
        private void HandleNumberButtonClick(int a)
        {
            // Clicks are dropped while betting is closed, i.e. after SetBetStatus(false).
            if (!IsCanClick)
            {
                return;
            }

            if (onNumberClickEvent != null)
            {
                // Listeners receive a 1-based number, so slot 0 is reported as 1 and slot 35 as
                // 36.
                onNumberClickEvent((a + 1));
            }
        }
        /// <summary>
        /// 点击按钮事件
        /// </summary>
        /// <param name="a"></param>
        private void HandleExternalButtonClick(int a, bool isV)
        {
            if (!IsCanClick)
            {
                return;
            }

            // Converts the outer array slot back to its enum value, e.g. slot 3 becomes 63, before
            // the value is raised.
            enExternalType externType = GetExternalTypeFromIndex(a);

            if (onExternClickEvent != null)
            {
                onExternClickEvent((int)externType);
            }
        }

        /// <summary>
        /// Redraws one bet button. With state true and any non-zero amount it shows the chip image
        /// and labels; otherwise it hides the chip image (alpha 0) and blanks all three labels. A
        /// null button, which the outer arrays may contain, is ignored.
        /// </summary>
        private void ChangeButtonImage(Button targetButton, bool state, long allBet = 0, long unconfirmedBet = 0, long confirmedBet = 0, bool isError = false)
        {
            if (targetButton == null)
            {
                return;
            }

            if (state)
            {
                //设置筹码状态
                if (allBet != 0 || unconfirmedBet != 0 || confirmedBet != 0)
                {
                    // When both partial amounts are -1 and the total is positive, this is the VIP
                    // case: the chip image's colour and sprite are left untouched, and only the
                    // total label is rewritten below.
                    if (unconfirmedBet == -1 && confirmedBet == -1 && allBet > 0)
                    {
                        //说明是VIP顶注
                    }
                    else
                    {
                        //走正常的
                        targetButton.transform.Find("Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                        // The parent UIGame7TableChips picks the sprite from the two partial
                        // amounts and the error flag. It also receives the second Image found
                        // under the button.
                        targetButton.transform.Find("Image").GetComponent<Image>().sprite = GetComponentInParent<UIGame7TableChips>().GetChipsImg(unconfirmedBet, confirmedBet, targetButton.GetComponentsInChildren<Image>()[1], isError);
                    }

                    // All three labels follow the same rule. A positive amount shows a shortened
                    // value, zero blanks the label, and a negative amount (such as the -1 VIP
                    // marker) leaves the old text. E.g. (500, -1, -1) rewrites only the total
                    // label.
                    if (allBet > 0)
                    {
                        targetButton.GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = UIGame7Config.GetShortAmount(allBet);
                    }
                    else if (allBet == 0)
                    {
                        targetButton.GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                    }

                    if (unconfirmedBet > 0)
                    {
                        targetButton.GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = UIGame7Config.GetShortAmount(unconfirmedBet);
                    }
                    else if (unconfirmedBet == 0)
                    {
                        targetButton.GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                    }

                    if (confirmedBet > 0)
                    {
                        targetButton.GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = UIGame7Config.GetShortAmount(confirmedBet);
                    }
                    else if (confirmedBet == 0)
                    {
                        targetButton.GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
                    }
                }
                else
                {
                    //清空
                    targetButton.transform.Find("Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                    targetButton.GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                    targetButton.GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                    targetButton.GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
                }
            }
            else
            {
                //清空
                targetButton.transform.Find("Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                targetButton.GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                targetButton.GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                targetButton.GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
            }

            return;
        }

        private void SetExternButtonShow(int index, bool isRedIMg, Sprite blueSprite)
        {
            // Turns the enExternalType value into an array slot, e.g. 65 becomes 5. Callers must
            // therefore pass values from 60 up, not slots.
            index = index - (59 + 1);

            mTableExternalBtnHorizontalForLighting[index].GetComponent<Image>().sprite = isRedIMg ? blueSprite : null;
            // On state shows the blue sprite fully opaque. Off state removes the sprite and leaves
            // the overlay at alpha 2/255, which is nearly invisible but not fully transparent.
            mTableExternalBtnHorizontalForLighting[index].GetComponent<Image>().color = isRedIMg ? new Color(1f, 1f, 1f, 1f) : new Color(1f, 1f, 1f, (1f / 255f * 2f));
            mTableExternalBtnHorizontalForLighting[index].GetComponent<Image>().type = Image.Type.Sliced;

            mTableExternalBtnVerticalForLighting[index].GetComponent<Image>().sprite = isRedIMg ? blueSprite : null;
            mTableExternalBtnVerticalForLighting[index].GetComponent<Image>().color = isRedIMg ? new Color(1f, 1f, 1f, 1f) : new Color(1f, 1f, 1f, (1f / 255f * 2f));
            mTableExternalBtnVerticalForLighting[index].GetComponent<Image>().type = Image.Type.Sliced;
        }

        /// <summary>
        /// 设置轮廓显示 和隐藏
        /// </summary>
        /// <param name="target"></param>
        /// <param name="highLight"></param>
        /// <param name="show"></param>
        private void SetHighLightImageShow(RectTransform target, GameObject highLight, bool show)
        {
            // Any exception raised inside, such as a null target or an out-of-range child access,
            // is logged and swallowed, so a highlight call does not abort its caller.
            try
            {
                // Children named ShanShuo and Neibu mark an active highlight. Their presence makes
                // repeated show calls add nothing new, and tells the hide branch what to destroy.
                Transform imgShanShuo = target.Find("ShanShuo");
                var inner = target.Find("Neibu");
                if (!show)
                {
                    // The tweener fields hold only the last pulse created, so hiding any target
                    // kills that pair, even when it was started on a different target.
                    if (ShanShuoTweener1 != null)
                    {
                        ShanShuoTweener1.Kill(false);
                    }
                    ShanShuoTweener1 = null;
                    if (ShanShuoTweener2 != null)
                    {
                        ShanShuoTweener2.Kill(false);
                    }
                    ShanShuoTweener2 = null;

                    if (inner != null)
                    {
                        GameObject.Destroy(inner.gameObject);
                    }

                    if (imgShanShuo != null)
                    {
                        // Killing by the Transform stops both tweens before the object is
                        // destroyed: the scale tween has this Transform as its target, and the
                        // alpha tween has it as its id.
                        DOTween.Kill(imgShanShuo);
                        GameObject.Destroy(imgShanShuo.gameObject);
                    }
                }
                else
                {
                    // Showing needs a template, and a null template makes the show branch do
                    // nothing. This lets RemoveAllHighLight pass null, since it only ever hides.
                    if (highLight == null)
                    {
                        return;
                    }
                    if (inner == null)
                    {
                        // Neibu is a full-size clone of the template with the template's first
                        // child removed, which leaves a static copy of the rest of the template.
                        var s1 = GameObject.Instantiate(highLight);

                        var valueRect1 = s1.GetComponent<RectTransform>();
                        valueRect1.SetParent(target);
                        valueRect1.localPosition = Vector2.zero;
                        valueRect1.sizeDelta = target.sizeDelta;
                        valueRect1.pivot = new Vector2(0.5f, 0.5f);
                        valueRect1.rotation = new Quaternion(0, 0, 0, 0);
                        valueRect1.localScale = new Vector3(1, 1, 1);
                        valueRect1.SetSiblingIndex(0);
                        valueRect1.name = "Neibu";
                        valueRect1.gameObject.SetActive(true);
                        // Unity's Destroy takes effect at the end of the frame, so the removed
                        // child still exists until then.
                        GameObject.Destroy(valueRect1.GetChild(0).gameObject);
                    }
                    if (imgShanShuo == null)
                    {
                        // ShanShuo clones only the template's first child, the part stripped from
                        // Neibu, and becomes the pulsing layer.
                        var a2 = GameObject.Instantiate(highLight.transform.GetChild(0).gameObject);

                        var valueRect1 = a2.GetComponent<RectTransform>();
                        valueRect1.SetParent(target);
                        valueRect1.localPosition = Vector2.zero;
                        valueRect1.sizeDelta = target.sizeDelta;
                        valueRect1.pivot = new Vector2(0.5f, 0.5f);
                        valueRect1.rotation = new Quaternion(0, 0, 0, 0);
                        // It starts slightly smaller (0.98 × 0.92) and fully transparent. Each
                        // cycle then grows toward scale (1, 1.02) and full alpha over
                        // UIGame7Config.TweenShanShuoTime.
                        valueRect1.localScale = new Vector3(0.98f, 0.92f, 1);
                        // Sibling index 0 draws it behind the other children. Because it is set
                        // after Neibu, ShanShuo ends up behind Neibu as well.
                        valueRect1.SetSiblingIndex(0);
                        valueRect1.name = "ShanShuo";
                        valueRect1.gameObject.SetActive(true);
                        imgShanShuo = valueRect1;
                        imgShanShuo.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

                        // SetLoops(-1) repeats forever with DOTween's default restart loop type,
                        // so each cycle snaps back to the start scale and alpha.
                        ShanShuoTweener1 = imgShanShuo.transform.DOScale(new Vector3(1f, 1.02f, 1f), UIGame7Config.TweenShanShuoTime).SetLoops(-1).SetEase(Ease.OutQuint);
                        ShanShuoTweener2 = DOTween.ToAlpha(() => imgShanShuo.GetComponent<Image>().color, (x) => { imgShanShuo.GetComponent<Image>().color = x; }, 1f, UIGame7Config.TweenShanShuoTime).SetLoops(-1).SetEase(Ease.OutQuint).SetId(imgShanShuo);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("报错了 ,, " + e.Message);
            }
        }

        /// <summary>
        /// 设置筹码响应
        /// </summary>
        /// <param name="nIndex"></param>
        /// <param name="allBet"></param>
        /// <param name="unconfirmedBet"></param>
        /// <param name="confirmedBet"></param>
        /// <param name="isError"></param>

        private void SetButtonShow(int nIndex, long allBet, long unconfirmedBet, long confirmedBet, bool isError)
        {
            // Routes the same way as SetHighLightImage: number slots update both layouts, outer
            // values 60 to 80 update both outer arrays, and anything else is ignored.
            if (nIndex < 0)
            {
                return;
            }

            if (nIndex < mTableNumberChipsBtnHorizontal.Length)
            {
                ChangeButtonImage(mTableNumberChipsBtnVertical[nIndex], true, allBet, unconfirmedBet, confirmedBet, isError);
                ChangeButtonImage(mTableNumberChipsBtnHorizontal[nIndex], true, allBet, unconfirmedBet, confirmedBet, isError);
            }
            else if (nIndex > 59 && nIndex < 81)
            {
                //设置外部的
                int index = GetIndexFromExternalType((enExternalType)nIndex);
                ChangeButtonImage(mTableExternalBtnHorizontal[index], true, allBet, unconfirmedBet, confirmedBet, isError);
                ChangeButtonImage(mTableExternalBtnVertical[index], true, allBet, unconfirmedBet, confirmedBet, isError);
            }
        }

        /// <summary>
        /// 消除事件监听
        /// </summary>
        private void RemoveCliclListener()
        {
            // Undoes AddClickListener by removing onClick listeners and destroying the press
            // components. Number arrays are iterated without null checks, while null entries in
            // the outer arrays are skipped.
            UIGame7TableChipsPress ts = null;

            foreach (var item in mTableNumberChipsBtnHorizontal)
            {
                item.onClick.RemoveAllListeners();
                ts = item.GetComponent<UIGame7TableChipsPress>();
                if (ts != null)
                {
                    Destroy(ts);
                }
            }

            foreach (var item in mTableNumberChipsBtnVertical)
            {
                item.onClick.RemoveAllListeners();
                ts = item.GetComponent<UIGame7TableChipsPress>();
                if (ts != null)
                {
                    Destroy(ts);
                }
            }

            foreach (var item in mTableExternalBtnHorizontal)
            {
                if (item != null)
                {
                    item.onClick.RemoveAllListeners();
                    ts = item.GetComponent<UIGame7TableChipsPress>();
                    if (ts != null)
                    {
                        Destroy(ts);
                    }
                }

            }

            foreach (var item in mTableExternalBtnVertical)
            {
                if (item != null)
                {
                    item.onClick.RemoveAllListeners();
                    ts = item.GetComponent<UIGame7TableChipsPress>();
                    if (ts != null)
                    {
                        Destroy(ts);
                    }
                }
            }
            ts = null;
        }

        /// <summary>
        /// Inverse of GetExternalTypeFromIndex: subtracts 60, e.g. value 80 becomes slot 20.
        /// </summary>
        private int GetIndexFromExternalType(enExternalType a)
        {
            return (int)a - 59 - 1;
        }

        /// <summary>
        /// The index is a number slot, and the horizontal and vertical overlays of that slot are
        /// switched together with the same sprite and alpha rule as the outer overlays.
        /// </summary>
        private void SetNumberButtonShow(int index, bool isRedIMg, Sprite blueSprite)
        {
            mTableNumberChipsBtnHorizontalForLighting[index].GetComponent<Image>().sprite = isRedIMg ? blueSprite : null;
            mTableNumberChipsBtnHorizontalForLighting[index].GetComponent<Image>().color = isRedIMg ? new Color(1f, 1f, 1f, 1f) : new Color(1f, 1f, 1f, (1f / 255f * 2f));
            mTableNumberChipsBtnHorizontalForLighting[index].GetComponent<Image>().type = Image.Type.Sliced;

            mTableNumberChipsBtnVerticalForLighting[index].GetComponent<Image>().sprite = isRedIMg ? blueSprite : null;
            mTableNumberChipsBtnVerticalForLighting[index].GetComponent<Image>().color = isRedIMg ? new Color(1f, 1f, 1f, 1f) : new Color(1f, 1f, 1f, (1f / 255f * 2f));
            mTableNumberChipsBtnVerticalForLighting[index].GetComponent<Image>().type = Image.Type.Sliced;
        }

        /// <summary>
        /// 设置选中蓝色底图显示，外围下注时同时点亮所覆盖的数字
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isNumber"></param>
        /// <param name="isShow"></param>
        private void SetBlueImageShow(int index, bool isNumber, bool isShow)
        {
            // Looked up from the parent on every call. If no UIGame7TableChips is above this
            // object the lookup fails, and the press and exit handlers catch and log that.
            Sprite blueSprite = GetComponentInParent<UIGame7TableChips>().GetBlueSprite();

            if (isNumber)
            {
                SetNumberButtonShow(index, isShow, blueSprite);
                return;
            }

            // For an outer bet, the outer button itself is lit first, then every number slot the
            // bet covers. Slot i stands for number i + 1.
            SetExternButtonShow(index, isShow, blueSprite);

            int count = mTableNumberChipsBtnHorizontal.Length;
            bool isT50;

            // Cases switch on enum values, so index must be the 60-based value, not an outer array
            // slot. Outer types without a case light only their own button.
            switch ((enExternalType)index)
            {
                case enExternalType.Red:
                    for (int i = 0; i < count; i++)
                    {
                        // The colour lookup uses the 1-based number for the current table type.
                        if (UIGame7Config.GetNumberColor(UIGame7Root.Instance.CurTableType, i + 1) == Color.red)
                        {
                            SetNumberButtonShow(i, isShow, blueSprite);
                        }
                    }
                    break;
                case enExternalType.Black:
                    for (int i = 0; i < count; i++)
                    {
                        if (UIGame7Config.GetNumberColor(UIGame7Root.Instance.CurTableType, i + 1) == Color.black)
                        {
                            SetNumberButtonShow(i, isShow, blueSprite);
                        }
                    }
                    break;
                case enExternalType.Small:
                    // Small covers slots 0 to mid − 1 and Big covers slots mid to count − 1. For
                    // example, with mid 18 and 36 slots, Small lights numbers 1–18 and Big lights
                    // numbers 19–36.
                    for (int i = 0; i < UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i++)
                    {
                        SetNumberButtonShow(i, isShow, blueSprite);
                    }
                    break;
                case enExternalType.Big:
                    for (int i = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i < count; i++)
                    {
                        SetNumberButtonShow(i, isShow, blueSprite);
                    }
                    break;
                case enExternalType.Even:
                    // Parity is tested on the slot, not on the number. On T50 tables Even lights
                    // slots 0, 2, 4 (numbers 1, 3, 5); on other tables it lights slots 1, 3, 5
                    // (numbers 2, 4, 6).
                    isT50 = UIGame7Root.Instance.CurTableType == enTableType.T50;
                    for (int i = 0; i < count; i++)
                    {
                        if ((i % 2 == 0) == isT50)
                        {
                            SetNumberButtonShow(i, isShow, blueSprite);
                        }
                    }
                    break;
                case enExternalType.Odd:
                    // Mirror of Even: on T50 tables Odd lights odd slots (numbers 2, 4, 6),
                    // elsewhere even slots (numbers 1, 3, 5).
                    isT50 = UIGame7Root.Instance.CurTableType == enTableType.T50;
                    for (int i = 0; i < count; i++)
                    {
                        if ((i % 2 != 0) == isT50)
                        {
                            SetNumberButtonShow(i, isShow, blueSprite);
                        }
                    }
                    break;
                case enExternalType.TwoToOne1:
                    // Columns are chosen by number modulo 3: TwoToOne1 lights 1, 4, 7…, TwoToOne2
                    // lights 2, 5, 8…, and TwoToOne3 lights 3, 6, 9….
                    for (int i = 0; i < count; i++)
                    {
                        if ((i + 1) % 3 == 1)
                        {
                            SetNumberButtonShow(i, isShow, blueSprite);
                        }
                    }
                    break;
                case enExternalType.TwoToOne2:
                    for (int i = 0; i < count; i++)
                    {
                        if ((i + 1) % 3 == 2)
                        {
                            SetNumberButtonShow(i, isShow, blueSprite);
                        }
                    }
                    break;
                case enExternalType.TwoToOne3:
                    for (int i = 0; i < count; i++)
                    {
                        if ((i + 1) % 3 == 0)
                        {
                            SetNumberButtonShow(i, isShow, blueSprite);
                        }
                    }
                    break;
                case enExternalType.BigEven:
                    isT50 = UIGame7Root.Instance.CurTableType == enTableType.T50;
                    // BigEven starts one slot past mid, while BigOdd below starts at mid. Each
                    // then applies the slot parity rule of Even or Odd respectively.
                    for (int i = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType) + 1; i < count; i++)
                    {
                        if ((i % 2 == 0) == isT50)
                        {
                            SetNumberButtonShow(i, isShow, blueSprite);
                        }
                    }
                    break;
                case enExternalType.BigOdd:
                    isT50 = UIGame7Root.Instance.CurTableType == enTableType.T50;
                    for (int i = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i < count; i++)
                    {
                        if ((i % 2 != 0) == isT50)
                        {
                            SetNumberButtonShow(i, isShow, blueSprite);
                        }
                    }
                    break;
                case enExternalType.SmallEven:
                    isT50 = UIGame7Root.Instance.CurTableType == enTableType.T50;
                    // SmallEven and SmallOdd apply the Even and Odd slot rules over slots 0 to mid
                    // − 1.
                    for (int i = 0; i < UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i++)
                    {
                        if ((i % 2 == 0) == isT50)
                        {
                            SetNumberButtonShow(i, isShow, blueSprite);
                        }
                    }
                    break;
                case enExternalType.SmallOdd:
                    isT50 = UIGame7Root.Instance.CurTableType == enTableType.T50;
                    for (int i = 0; i < UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i++)
                    {
                        if ((i % 2 != 0) == isT50)
                        {
                            SetNumberButtonShow(i, isShow, blueSprite);
                        }
                    }
                    break;
                case enExternalType.Head0:
                    // Each Head group lights ten consecutive slots: Head0 slots 0–9 (numbers
                    // 1–10), Head1 slots 10–19, and so on up to Head4 slots 40–49. With fewer than
                    // 50 overlay slots the lookup goes out of range, and the press handler logs
                    // it.
                    for (int i = 0; i <= 9; i++)
                    {
                        SetNumberButtonShow(i, isShow, blueSprite);
                    }
                    break;
                case enExternalType.Head1:
                    for (int i = 10; i <= 19; i++)
                    {
                        SetNumberButtonShow(i, isShow, blueSprite);
                    }
                    break;
                case enExternalType.Head2:
                    for (int i = 20; i <= 29; i++)
                    {
                        SetNumberButtonShow(i, isShow, blueSprite);
                    }
                    break;
                case enExternalType.Head3:
                    for (int i = 30; i <= 39; i++)
                    {
                        SetNumberButtonShow(i, isShow, blueSprite);
                    }
                    break;
                case enExternalType.Head4:
                    for (int i = 40; i <= 49; i++)
                    {
                        SetNumberButtonShow(i, isShow, blueSprite);
                    }
                    break;
                case enExternalType.FirstTwelve:
                    // Dozens: slots 0–11, 12–23 and 24–35, which are numbers 1–12, 13–24 and
                    // 25–36.
                    for (int i = 0; i < 12; i++)
                    {
                        SetNumberButtonShow(i, isShow, blueSprite);
                    }
                    break;
                case enExternalType.SecondTwelve:
                    for (int i = 12; i < 24; i++)
                    {
                        SetNumberButtonShow(i, isShow, blueSprite);
                    }
                    break;
                case enExternalType.ThirdTwelve:
                    for (int i = 24; i < 36; i++)
                    {
                        SetNumberButtonShow(i, isShow, blueSprite);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 添加点击监听
        /// </summary>
        private void AddClickListener()
        {
            // Call this only once. AddListener appends to onClick, so a second call would make one
            // click run the handler twice, while the press component is reused and simply
            // overwritten.
            UIGame7TableChipsPress ts = null;

            //设置内部点击
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                // Copies the loop variable so each lambda captures its own slot. Capturing i
                // directly would give every listener the loop's final value.
                var index = i;
                mTableNumberChipsBtnHorizontal[i].onClick.AddListener(() => { HandleNumberButtonClick(index); });
                ts = mTableNumberChipsBtnHorizontal[i].GetComponent<UIGame7TableChipsPress>();
                if (ts == null)
                {
                    ts = mTableNumberChipsBtnHorizontal[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                // The press component reports ChipsIndex back through onTableChipsPress and
                // onTableChipsExit. Press and exit handlers therefore receive array slots, not
                // enum values.
                ts.ChipsIndex = index;
                ts.IsExternal = false;
                ts.IsVertical = false;
                ts.onTableChipsPress = HandleNumberButtonPress;
                ts.onTableChipsExit = HandleNumberButtonExit;
            }

            for (int i = 0; i < mTableNumberChipsBtnVertical.Length; i++)
            {
                var index = i;
                mTableNumberChipsBtnVertical[i].onClick.AddListener(() => { HandleNumberButtonClick(index); });
                ts = mTableNumberChipsBtnVertical[i].GetComponent<UIGame7TableChipsPress>();
                if (ts == null)
                {
                    ts = mTableNumberChipsBtnVertical[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                ts.ChipsIndex = index;
                ts.IsExternal = false;
                ts.IsVertical = true;
                ts.onTableChipsPress = HandleNumberButtonPress;
                ts.onTableChipsExit = HandleNumberButtonExit;
            }

            //设置外部点击
            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                var index = i;
                // Outer arrays may contain empty entries. These are skipped but keep their
                // position, so slot i still maps to value i + 60.
                if (mTableExternalBtnHorizontal[i] == null)
                {
                    continue;
                }

                mTableExternalBtnHorizontal[i].onClick.AddListener(() => { HandleExternalButtonClick(index, false); });
                ts = mTableExternalBtnHorizontal[i].GetComponent<UIGame7TableChipsPress>();
                if (ts == null)
                {
                    ts = mTableExternalBtnHorizontal[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                ts.ChipsIndex = index;
                ts.IsExternal = true;
                ts.IsVertical = false;
                ts.onTableChipsPress = HandleExternalButtonPress;
                ts.onTableChipsExit = HandleExternalButtonExit;
            }

            for (int i = 0; i < mTableExternalBtnVertical.Length; i++)
            {
                var index = i;
                if (mTableExternalBtnVertical[i] == null)
                {
                    continue;
                }

                mTableExternalBtnVertical[i].onClick.AddListener(() => { HandleExternalButtonClick(index, true); });
                ts = mTableExternalBtnVertical[i].GetComponent<UIGame7TableChipsPress>();
                if (ts == null)
                {
                    ts = mTableExternalBtnVertical[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                ts.ChipsIndex = index;
                ts.IsExternal = true;
                ts.IsVertical = true;
                ts.onTableChipsPress = HandleExternalButtonPress;
                ts.onTableChipsExit = HandleExternalButtonExit;
            }
            ts = null;
        }

        public RectTransform GetHorizontalRect()
        {
            // GetComponentsInChildren returns the child's own RectTransform first, so [1] is its
            // first descendant in hierarchy order.
            return transform.GetChild(0).GetComponentsInChildren<RectTransform>()[1];
        }

        public RectTransform GetVerticalRect()
        {
            return transform.GetChild(1).GetComponentsInChildren<RectTransform>()[1];
        }

        /// <summary>
        /// When a is true, the chip images on horizontal number and outer buttons are squashed to
        /// 80% height; false restores full height. Vertical buttons are not touched.
        /// </summary>
        public void Set3DSpecialTransform(bool a)
        {
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                mTableNumberChipsBtnHorizontal[i].transform.Find("Image").GetComponent<Image>().rectTransform.localScale = new Vector2(1f, a ? 0.8f : 1f);
            }

            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] != null)
                    mTableExternalBtnHorizontal[i].transform.Find("Image").GetComponent<Image>().rectTransform.localScale = new Vector2(1f, a ? 0.8f : 1f);

            }
        }

        public void SetCurWillBetChipsCount(long a)
        {
            // Zero and negative amounts are stored as 0.
            if (a > 0)
            {
                CurWillBetChipsCount = a;
            }
            else
            {
                CurWillBetChipsCount = 0;
            }
        }

        public void SetBetStatus(bool a)
        {
            // This flag gates clicks and presses only. The exit handlers are not gated, so blue
            // overlays are still cleared after betting closes.
            IsCanClick = a;
        }

        private void HandleNumberButtonPress(int a)
        {
            if (!IsCanClick)
            {
                return;
            }

            // Exceptions from the lookup or from out-of-range overlay slots are logged here
            // instead of propagating into the input callback.
            try
            {
                SetBlueImageShow(a, true, true);
            }
            catch (Exception e)
            {
                Debug.LogError("number press error " + e.Message);
            }
        }

        private void HandleExternalButtonPress(int a)
        {
            // The press component reports an outer array slot. Adding 60 turns it into the
            // enExternalType value that SetBlueImageShow expects, e.g. slot 4 becomes 64.
            a = a + (59 + 1);
            if (!IsCanClick)
            {
                return;
            }

            try
            {
                SetBlueImageShow(a, false, true);
            }
            catch (Exception e)
            {
                Debug.LogError("external press error " + e.Message);
            }
        }

        private void HandleNumberButtonExit(int a)
        {
            try
            {
                // Clears the blue overlay of this slot alone, mirroring HandleNumberButtonPress.
                SetBlueImageShow(a, true, false);
            }
            catch (Exception e)
            {
                Debug.LogError("number up error " + e.Message);
            }
        }

        private void HandleExternalButtonExit(int a)
        {
            // Same slot-to-value shift as HandleExternalButtonPress, so this clears the same outer
            // button and covered numbers that the press lit.
            a = a + (59 + 1);
            try
            {
                SetBlueImageShow(a, false, false);
            }
            catch (Exception e)
            {
                Debug.LogError("number up error " + e.Message);
            }
        }

        public void Init()
        {
            // Listeners are attached first. Then every button in all four arrays is blanked
            // through state false, and null outer entries return early inside ChangeButtonImage.
            AddClickListener();

            foreach (var item in mTableNumberChipsBtnHorizontal)
            {
                ChangeButtonImage(item, false);
            }

            foreach (var item in mTableNumberChipsBtnVertical)
            {
                ChangeButtonImage(item, false);
            }

            foreach (var item in mTableExternalBtnHorizontal)
            {
                ChangeButtonImage(item, false);
            }

            foreach (var item in mTableExternalBtnVertical)
            {
                ChangeButtonImage(item, false);
            }
        }

        /// <summary>
        /// 清除所有的数字下注
        /// </summary>
        public void ClearAllBet()
        {
            // Blanks chip images and labels in place but keeps each sprite. Unlike
            // ChangeButtonImage, it reaches the chip image as the second Image returned by
            // GetComponentsInChildren, rather than through the child named Image.
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                if (mTableNumberChipsBtnHorizontal[i] == null)
                {
                    continue;
                }
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Image>()[1].color = new Color(1f, 1f, 1f, 0);
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
            }

            for (int i = 0; i < mTableNumberChipsBtnVertical.Length; i++)
            {
                if (mTableNumberChipsBtnVertical[i] == null)
                {
                    continue;
                }
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Image>()[1].color = new Color(1f, 1f, 1f, 0);
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
            }

            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] == null)
                {
                    continue;
                }
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Image>()[1].color = new Color(1f, 1f, 1f, 0);
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
            }

            for (int i = 0; i < mTableExternalBtnVertical.Length; i++)
            {
                if (mTableExternalBtnVertical[i] == null)
                {
                    continue;
                }
                mTableExternalBtnVertical[i].GetComponentsInChildren<Image>()[1].color = new Color(1f, 1f, 1f, 0);
                mTableExternalBtnVertical[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                mTableExternalBtnVertical[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                mTableExternalBtnVertical[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
            }
        }

        public void RemoveAllHighLight()
        {
            // Passing a null template with false only tears down: the pulse tweens and the Neibu
            // and ShanShuo children are removed from both layouts of every number slot.
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                if (i < mTableNumberChipsBtnHorizontal.Length)
                {
                    SetHighLightImageShow(mTableNumberChipsBtnVerticalForLighting[i].GetComponent<RectTransform>(), null, false);
                    SetHighLightImageShow(mTableNumberChipsBtnHorizontalForLighting[i].GetComponent<RectTransform>(), null, false);
                }
            }

            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                // Outer highlights are cleared only for slots whose horizontal outer button
                // exists. The vertical overlay at the same slot is cleared alongside it.
                if (mTableExternalBtnHorizontal[i] == null)
                {
                    continue;
                }
                SetHighLightImageShow(mTableExternalBtnHorizontalForLighting[i].GetComponent<RectTransform>(), null, false);
                SetHighLightImageShow(mTableExternalBtnVerticalForLighting[i].GetComponent<RectTransform>(), null, false);
            }
        }

        public void RemoveAllBlueImg()
        {
            // The loop bound comes from the horizontal overlay array, but SetNumberButtonShow also
            // indexes the vertical overlays with the same slot, so the two arrays must have the
            // same length.
            for (int i = 0; i < mTableNumberChipsBtnHorizontalForLighting.Length; i++)
            {
                SetNumberButtonShow(i, false, null);
            }

            for (int i = 0; i < mTableExternalBtnHorizontalForLighting.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] == null)
                {
                    continue;
                }
                // SetExternButtonShow expects the 60-based enum value, so the slot is shifted up
                // by 60 here and back down there.
                SetExternButtonShow(i + 59 + 1, false, null);
            }
        }

        //设置当前的大红筹码
        public void SetOneBetCount(int index, long allBet, long unconfirmedBet, long confirmedBet, bool isError)
        {
            // Uses the same upper bound as SetHighLightImage. Negative indexes and the gap between
            // number slots and 60 are filtered in SetButtonShow.
            if (index >= 81)
            {
                Debug.LogError("one bet out of range");
                return;
            }
            SetButtonShow(index, allBet, unconfirmedBet, confirmedBet, isError);
        }

        private void OnEnable()
        {
        }

        private void Start()
        {
        }

        private enExternalType GetExternalTypeFromIndex(int a)
        {
            // Converts an outer array slot to its enum value, e.g. slot 0 becomes 60 and slot 20
            // becomes 80.
            return (enExternalType)(a + 59 + 1);
        }

        private void OnDestroy()
        {
            // RemoveCliclListener iterates the button arrays, so it has to run before those arrays
            // are set to null below.
            RemoveCliclListener();
            mTableNumberChipsBtnHorizontal = null;
            mTableNumberChipsBtnVertical = null;
            mTableExternalBtnHorizontal = null;
            mTableExternalBtnVertical = null;

            mTableNumberChipsBtnHorizontalForLighting = null;
            mTableNumberChipsBtnVerticalForLighting = null;
            mTableExternalBtnHorizontalForLighting = null;
            mTableExternalBtnVerticalForLighting = null;
            onExternClickEvent = null;
            onNumberClickEvent = null;
            ShanShuoTweener1 = null;
            ShanShuoTweener2 = null;
        }
    }
}
