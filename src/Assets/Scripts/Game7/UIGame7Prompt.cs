/*
 * Both public Show overloads route to one private Show, which shows only the chosen tip and starts
 * its hide timer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    // A tip over the table for a while: a text, or a piece of art (place your bets, bet confirmed …).
    public class UIGame7Prompt : MonoBehaviour
    {
        [SerializeField]
        private Text mText;
        [SerializeField]
        private Image mImage;

        public void Show(string text, float time)
        {
            mText.text = text;
            Show(mText.gameObject, time);
        }

        public void Show(Sprite sprite, float time)
        {
            mImage.sprite = sprite;
            Show(mImage.gameObject, time);
        }

        private void Show(GameObject tip, float time)
        {
            // Cancels the previous tip's timer so it can't hide this one early: a 3 s tip followed
            // after 1 s by a 2 s tip ends at 3 s.
            StopAllCoroutines();
            mText.gameObject.SetActive(tip == mText.gameObject);
            mImage.gameObject.SetActive(tip == mImage.gameObject);
            StartCoroutine(HideLater(tip, time));
        }

        private IEnumerator HideLater(GameObject tip, float time)
        {
            yield return new WaitForSeconds(time);
            tip.SetActive(false);
        }
    }
}
