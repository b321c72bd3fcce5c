/*
 * A Unity UI row for one numbered bet slot. Tapping its button selects the slot through the shared
 * UIGame40Root singleton, which darkens the other rows and records the slot id. Digits then arrive
 * through ClickNums, which rebuilds the bet string and refreshes the subtotal and discount texts.
 * While nothing is entered, a coroutine blinks a placeholder until a digit arrives or
 * ClearAllCheck stops it. The multiple starts at zero and the discount at zero, so every total is
 * zero until SetMultiple and SetDiscount run; GetBetData, GetDiscountNums and GetPayNums read the
 * entered amount for submission.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Game6Item : MonoBehaviour {
        /// <summary>
        /// Digits typed so far; empty means no bet, and the parse calls below require it to be
        /// non-empty.
        /// </summary>
        private string curBet = string.Empty;
        private int targetLuckNum = 9;
        private string numType = string.Empty;
        private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();
        [SerializeField]
        private Text numsTit;
        [SerializeField]
        private Text numsBtn;
        [SerializeField]
        private Text txtOdds;
        [SerializeField]
        private Text txtDiscount;
        [SerializeField]
        private Text txtSubtotal;
        [SerializeField]
        private Button payBet;
        [HideInInspector]
        public int curItemId = 0;
        private int curLuckNum = 0;
        /// <summary>
        /// Discount rate in ten-thousandths, since every use divides it by 10000f.
        /// </summary>
        private float curDisNum = 0;
        private int multiple;
        void OnEnable() {
            // Added here and removed in OnDisable, so re-enabling the row does not register
            // ClickBet twice.
            payBet.onClick.AddListener(ClickBet);
        }
        /// <summary>
        /// 下注详情
        /// </summary>
        /// <returns></returns>
        public LotteryProto.oneBet GetBetData() {
                LotteryProto.oneBet tmpData = new LotteryProto.oneBet();
                tmpData.countryType = UIGame40Root.GetInstance().curCountryId;
                //3较大数为神算子和数字游戏
                if (UIGame40Root.GetInstance().curGameId >= 4) {
                        tmpData.roomType = UIGame40Root.GetInstance().curGameId;
                } else {
                        tmpData.roomType = UIGame40Root.GetInstance().special4D;
                }
                tmpData.betType = 201;
                tmpData.betNumber = curItemId.ToString();
                // curBet must be non-empty here, because long.Parse throws on an empty string; for
                // example, "25" with a multiple of 3 gives 75.
                tmpData.betJetton = long.Parse(curBet) * multiple;
                return tmpData;
        }
        private void ClickBet() {
                UIGame40Root.GetInstance().btnData = UIGame40Root.Btn.bet;
                UIGame40Root.GetInstance().InitBtnInput();
                UIGame40Root.GetInstance().SetAllChildObjDark();
                UIGame40Root.GetInstance().SetBetItemId(curItemId);
                payBet.transform.Find("ImageBg").gameObject.SetActive(true);
                payBet.transform.Find("Texth").gameObject.SetActive(false);
                // With digits present, the entered number is shown; otherwise the placeholder
                // starts blinking to prompt for input.
                if (curBet != string.Empty) {
                        payBet.transform.Find("TextS").gameObject.SetActive(false);
                        payBet.transform.Find("TextNum").gameObject.SetActive(true);
                } else {
                        // Started by name so that the StopCoroutine("LoopFlash") calls elsewhere
                        // can stop it.
                        StartCoroutine("LoopFlash");
                        payBet.transform.Find("TextNum").gameObject.SetActive(false);
                }
        }
        //获取当前倍数
        public int GetCurBetMult() {
                if (curBet == string.Empty) {
                        return 0;
                } else {
                        return int.Parse(curBet) * multiple;
                }
        }
        public void SetDiscount(LotteryProto.roomDisc disc) {
                curDisNum = disc.disc_normal;
        }

        /// <summary>
        /// Shows TextS for 0.7 s, hides it for 0.7 s, then restarts itself, giving a 1.4 s blink
        /// that runs until stopped by name.
        /// </summary>
        private IEnumerator LoopFlash() {
                payBet.transform.Find("TextS").gameObject.SetActive(true);
                yield return new WaitForSeconds(0.7f);
                payBet.transform.Find("TextS").gameObject.SetActive(false);
                yield return new WaitForSeconds(0.7f);
                StartCoroutine("LoopFlash");
        }
        //获取下注详情
        public int GetCurBetItemId() {
                return curItemId;
        }

        public void SetInitItemInfo(int itemId) {
                curItemId = itemId;
                numsBtn.text = itemId.ToString();
                // The title is one-based, so item id 0 displays as "1.".
                numsTit.text = curItemId + 1 + ".";
        }
        public void GameResetItem() {
                payBet.transform.Find("ImageBg").gameObject.SetActive(false);
                payBet.transform.Find("TextS").gameObject.SetActive(false);
                payBet.transform.Find("TextNum").gameObject.SetActive(false);
                payBet.transform.Find("Texth").gameObject.SetActive(true);
                ShowDefaultCalculation();
                
                // Clearing curBet makes GetCurBetMult return 0 until new digits are entered.
                curBet = string.Empty;
                curLuckNum = 0;
                targetLuckNum = 9;
                numType = string.Empty;
        }
        public void SetInitItemOdds(int odds) {
                WriteAllCoinData.WriteCoinData(txtOdds, odds);
                txtOdds.GetComponent<Text>().enabled = true;
                txtOdds.transform.Find("Texth").gameObject.SetActive(false);
        }
        public void SetMultiple(int value) {
                multiple = value;
        }
        public void ClearAllCheck() {
                StopCoroutine("LoopFlash");
                payBet.transform.Find("ImageBg").gameObject.SetActive(false);
                // The placeholder is restored only when no amount was typed; an entered number
                // stays visible.
                if (curBet == string.Empty) {
                        payBet.transform.Find("TextS").gameObject.SetActive(false);
                        payBet.transform.Find("Texth").gameObject.SetActive(true);
                }
        }
        public void ClickNums(int num) {
                // -1 acts as backspace: "125" becomes "12", and an empty bet stays empty.
                if (num == -1) {
                        if (curBet != string.Empty) {
                                curBet = curBet.Substring(0, curBet.Length - 1);
                        }
                } else if (curBet == string.Empty && num != 0 && curBet.Length < UIGame40Root.GetInstance().betCount) {
                        curBet += num;
                } else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount) {
                        curBet += num;
                }
                if (curBet != string.Empty) {
                        StopCoroutine("LoopFlash");
                        ShowCalculation(curDisNum,int.Parse(curBet));
                        payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                        payBet.transform.Find("TextS").gameObject.SetActive(false);
                        payBet.transform.Find("TextNum").gameObject.SetActive(true);
                } else {
                        payBet.transform.Find("TextNum").gameObject.SetActive(false);
                        // Stopping before starting keeps a single blink loop running, even when
                        // backspace empties the bet repeatedly.
                        StopCoroutine("LoopFlash");
                        StartCoroutine("LoopFlash");
                        ShowCalculation(0,0);
                }
        }
        private void OnDisable() {
                payBet.onClick.RemoveListener(ClickBet);
        }
        /// <summary>
        /// 下注折扣额度
        /// </summary>
        /// <returns></returns>
        public long GetDiscountNums() {
                // For example, a bet of 10, a multiple of 2 and a rate of 500 give 20 × 0.05 = 1;
                // the cast truncates toward zero.
                return (long)(int.Parse(curBet) * multiple * (curDisNum / 10000f));
        }
        /// <summary>
        /// 获取下注折扣后
        /// </summary>
        /// <returns></returns>
        public long GetPayNums() {
                // The gross amount minus the same discount: with the numbers above, 20 − 1 = 19.
                return (long)((int.Parse(curBet) * multiple) - (int.Parse(curBet)*multiple * (curDisNum / 10000f)));
        }
        void Start() {
                
        }
        void Update() {

        }
        /// <summary>
        /// The parameters shadow the fields of the same names, so ShowCalculation(0,0) shows zero
        /// amounts and swaps in the placeholder texts.
        /// </summary>
        void ShowCalculation(float curDisNum, int curBet) {
                txtSubtotal.text = GameHelper.GetMoneyStr((int)((curBet * multiple) - (curBet * multiple * (curDisNum / 10000f))));
                txtDiscount.text = GameHelper.GetMoneyStr((int)((curBet * multiple) * (curDisNum / 10000f)));
                //没有下注时
                if (curBet == 0) {
                        transform.Find("TextDis").GetComponent<Text>().enabled = false;
                        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
                        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
                        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
                } else {
                        transform.Find("TextDis").GetComponent<Text>().enabled = true;
                        transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
                        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
                        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
                }
        }
        /// <summary>
        /// Same visibility as the zero-bet branch of ShowCalculation, but it leaves the amount
        /// texts unchanged.
        /// </summary>
        public void ShowDefaultCalculation() {
                transform.Find("TextDis").GetComponent<Text>().enabled = false;
                transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
                transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
                transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        }
}
