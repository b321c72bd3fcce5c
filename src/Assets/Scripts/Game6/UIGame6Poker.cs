/*
 * Draws a hand on the card images and animates it. Every change goes through SetCards, which keeps
 * the last list with how many of its cards are laid out (mDealt) and how many of those lie face up
 * (mShown). ShowLastThreeCard and SelectWinCard read that state back, so they act on the hand last
 * set. ShowCardAni and SelectWinCard are coroutines for the caller to start; ShowCardAni calls its
 * callback once every card is out.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    // One of the table's two card views (playing cards, or the sport figures): the up to seven cards of the hand,
    // dealt step by step; the last three of a full hand come face down until they are shown.
    public class UIGame6Poker : MonoBehaviour
    {
        [SerializeField] private bool mIsSport;
        /// <summary>
        /// One image a card slot; cards past its length are not drawn.
        /// </summary>
        [SerializeField] private Image[] mCardImages;
        /// <summary>
        /// Read only in sport mode, where each slot also shows a number image.
        /// </summary>
        [SerializeField] private Image[] mNumImages;
        /// <summary>
        /// One mark a slot, lit by SelectWinCard and hidden again by StopCardAnimator.
        /// </summary>
        [SerializeField] private Image[] mWinMarks;
        [SerializeField] private Sprite mBackSprite;
        [SerializeField] private GameObject mLogo;
        [SerializeField] private GameObject mWinImg;
        [SerializeField] private GameObject mFulWinImg;

        private int[] mCards = new int[0];
        private int mDealt;
        private int mShown;

        public void Init(int[] holeCards, bool isAni)
        {
            StopCardAnimator();
            ShowLogo(false);
            mWinImg.SetActive(false);
            mFulWinImg.SetActive(false);
            // A null hand lays out no cards, so every slot is hidden.
            holeCards = holeCards ?? new int[0];
            SetCards(holeCards, holeCards.Length, holeCards.Length);
        }

        public void ShowLogo(bool show)
        {
            mLogo.SetActive(show);
        }

        public void ShowWinImg()
        {
            mWinImg.SetActive(true);
        }

        public void ShowFulWin()
        {
            mFulWinImg.SetActive(true);
        }

        public void StopCardAnimator()
        {
            for (int i = 0; i < mWinMarks.Length; i++)
            {
                mWinMarks[i].gameObject.SetActive(false);
            }
        }

        // The idle machine's demo hand.
        public void ShowPokerAni(int[] cards)
        {
            SetCards(cards, cards.Length, cards.Length);
        }

        public void SetHandCard(int[] cards)
        {
            // A hand of 7 or more keeps its first 4 face up and the rest face down; a shorter hand
            // is all face up, e.g. 5 cards give dealt 5, shown 5.
            SetCards(cards, cards.Length, cards.Length < 7 ? cards.Length : 4);
        }

        public void GetPokerFromServer(int[] cards, bool showLastThree)
        {
            SetHandCard(cards);
            if (showLastThree)
            {
                ShowLastThreeCard(true);
            }
        }

        public void ShowLastThreeCard(bool isAni)
        {
            // Same cards and count, with every dealt card turned face up.
            SetCards(mCards, mDealt, mDealt);
        }

        // Deals the cards that are new in this list, one after another.
        public IEnumerator ShowCardAni(int[] cards, float time, Action done)
        {
            ShowLogo(false);
            // Cards already out appear at once; e.g. with 3 dealt and a list of 7, the 4th card
            // comes after one wait and the 5th to 7th after three more, face down, since shown
            // stays at 4.
            int from = Mathf.Min(mDealt, cards.Length);
            SetCards(cards, from, Mathf.Min(from, cards.Length < 7 ? cards.Length : 4));
            for (int i = from; i < cards.Length; i++)
            {
                yield return new WaitForSeconds(UIGame6Config.TWEEN_SHOWCARD_TIME);
                SetCards(cards, i + 1, Mathf.Min(i + 1, cards.Length < 7 ? cards.Length : 4));
            }
            if (done != null)
            {
                done();
            }
        }

        // Marks the winning cards one after another.
        public IEnumerator SelectWinCard(int[] cards)
        {
            StopCardAnimator();
            // A null list leaves every mark off after StopCardAnimator. Only dealt cards are
            // checked, and each match waits once before its mark lights.
            for (int i = 0; i < mDealt && cards != null; i++)
            {
                if (Array.IndexOf(cards, mCards[i]) >= 0)
                {
                    yield return new WaitForSeconds(UIGame6Config.TWEEN_SELECT_WAIT_TIME);
                    mWinMarks[i].gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Stores the state first, then redraws each slot: hidden from dealt on, the back sprite
        /// from shown on, else the card's face.
        /// </summary>
        private void SetCards(int[] cards, int dealt, int shown)
        {
            mCards = cards;
            mDealt = dealt;
            mShown = shown;
            for (int i = 0; i < mCardImages.Length; i++)
            {
                mCardImages[i].gameObject.SetActive(i < dealt);
                if (i >= dealt)
                {
                    continue;
                }
                Sprite face = null, num = null;
                Color color = Color.white;
                if (i >= shown)
                {
                    face = mBackSprite;
                }
                else if (mIsSport)
                {
                    UIGame6Root.GetInstance().GetSportModeImage(cards[i], out face, out num, out color);
                }
                else
                {
                    // A card with no sprite from GetPokerSprite falls back to the root's
                    // AllCardsSpt, indexed by the card value.
                    face = UIGame6Root.GetPokerSprite(cards[i]) ?? UIGame6Root.GetInstance().AllCardsSpt[cards[i]];
                }
                mCardImages[i].sprite = face;
                mCardImages[i].color = color;
                if (mIsSport)
                {
                    mNumImages[i].sprite = num;
                }
            }
        }
    }
}
