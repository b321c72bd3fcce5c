/*
 * Fills two containers, a horizontal and a vertical one, with one row per bet type from a payout
 * record. SetData clears old rows and then builds the same rows into both containers, each from
 * its own prefab. WriteData decides which bet types get a row, and CreateItem fills each row with
 * a localized name and a value. The value shows either a ratio or a min–max range, depending on
 * CurType, so CurType must be set before SetData is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataPayout : UIGame7DataBase
    {
        /// <summary>
        /// Read once per row in CreateItem; changing it later does not redraw rows that already
        /// exist.
        /// </summary>
        public PayoutOrLimit CurType;

        [SerializeField]
        private GameObject mContentH;
        [SerializeField]
        private GameObject mContentV;
        [SerializeField]
        private GameObject mItemPrefabH;
        [SerializeField]
        private GameObject mItemPrefabV;
        
        /// <summary>
        /// Placeholders that are swapped by plain string Replace rather than string.Format, so the
        /// rest of the localized template passes through unchanged.
        /// </summary>
        private readonly string STR_TYPE_LEFT = "{0}";
        private readonly string STR_TYPE_RIGHT = "{1}";

        private void OnDestroy()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        void OnEnable()
        {

        }

        void Start()
        {

        }

        /// <summary>
        /// Throws InvalidCastException if data is not a PayoutData.
        /// </summary>
        public void SetData(object data)
        {
            PayoutData payout = (PayoutData)data;
            ClearAllChild();
            WriteData(payout, mContentH, mItemPrefabH);
            WriteData(payout, mContentV, mItemPrefabV);
        }

        /// <summary>
        /// A bet type gets a row only when its array holds exactly two entries and the second entry
        /// is non-zero; null or other-length arrays are skipped silently. Rows appear in the fixed
        /// order of the checks below.
        /// </summary>
        private void WriteData(PayoutData data, GameObject root, GameObject prefab)
        {
            if (data.straight != null && data.straight.Length == 2)
            {
                if (data.straight[1] != 0)
                {
                    CreateItem(data.straight, root, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_STRAIGHTSINGLE));
                }
            }

            if (data.redblack != null && data.redblack.Length == 2)
            {
                if (data.redblack[1] != 0)
                {
                    CreateItem(data.redblack, root, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_REDBLACK));
                }
            }

            if (data.smallbig != null && data.smallbig.Length == 2)
            {
                if (data.smallbig[1] != 0)
                {
                    CreateItem(data.smallbig, root, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_SMALLBIG));
                }
            }

            if (data.evenodd != null && data.evenodd.Length == 2)
            {
                if (data.evenodd[1] != 0)
                {
                    CreateItem(data.evenodd, root, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_EVENODD));
                }
            }

            if (data.dozen != null && data.dozen.Length == 2)
            {
                if (data.dozen[1] != 0)
                {
                    CreateItem(data.dozen, root, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_DOZEN));
                }
            }

            if (data.head != null && data.head.Length == 2)
            {
                if (data.head[1] != 0)
                {
                    CreateItem(data.head, root, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_HEAD));
                }
            }

            if (data.evenoddbig != null && data.evenoddbig.Length == 2)
            {
                if (data.evenoddbig[1] != 0)
                {
                    CreateItem(data.evenoddbig, root, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_BIGEVENODD));
                }
            }

            if (data.evenoddsmall != null && data.evenoddsmall.Length == 2)
            {
                if (data.evenoddsmall[1] != 0)
                {
                    CreateItem(data.evenoddsmall, root, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_SMALLEVENODD));
                }
            }
        }

        private void CreateItem(float[] value, GameObject root, GameObject prefab, string type)
        {
            // The prefab must hold at least two Text components in its children: the first gets
            // the type name and the second gets the value.
            GameObject newItem = GameObject.Instantiate<GameObject>(prefab, root.transform);
            newItem.SetActive(true);
            newItem.GetComponentsInChildren<Text>()[0].text = type;

            string typeValue = string.Empty;
            switch (CurType)
            {
                case PayoutOrLimit.Payout:
                    typeValue = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_VALUE);
                    // For example, a template "{0}:{1}" with value {1, 35} becomes "1:35".
                    typeValue = typeValue.Replace(STR_TYPE_LEFT, value[0] + string.Empty);
                    typeValue = typeValue.Replace(STR_TYPE_RIGHT, value[1] + string.Empty);
                    break;
                case PayoutOrLimit.Limit:
                    // The cast to int truncates any fractional part before formatting.
                    typeValue = UIGame7Config.GetShortAmount((int)value[0]) + " - " + UIGame7Config.GetShortAmount((int)value[1]);
                    break;
                // Any other CurType leaves the value text empty.
                default:
                    break;
            }
            
            newItem.GetComponentsInChildren<Text>()[1].text = typeValue;
        }

        /// <summary>
        /// Destroy is deferred until the end of the frame, so childCount stays the same during each
        /// loop and every child is visited. Old rows can still be present in this frame alongside
        /// the new ones.
        /// </summary>
        private void ClearAllChild()
        {
            for (int i = 0; i < mContentH.transform.childCount; i++)
            {
                GameObject.Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < mContentV.transform.childCount; i++)
            {
                GameObject.Destroy(mContentV.transform.GetChild(i).gameObject);
            }
        }

        public enum PayoutOrLimit
        {
            Payout, Limit
        }
    }
}
