using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataPayout : UIGame7DataBase
    {
        public PayoutOrLimit CurType;

        [SerializeField]
        private GameObject mContentH;
        [SerializeField]
        private GameObject mContentV;
        [SerializeField]
        private GameObject mItemPrefabH;
        [SerializeField]
        private GameObject mItemPrefabV;
        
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

        public void SetData(object a)
        {
            PayoutData PD = (PayoutData)a;
            ClearAllChild();
            WriteData(PD, mContentH, mItemPrefabH);
            WriteData(PD, mContentV, mItemPrefabV);
        }

        private void WriteData(PayoutData a, GameObject b, GameObject c)
        {
            if (a.straight != null && a.straight.Length == 2)
            {
                if (a.straight[1] != 0)
                {
                    CreateItem(a.straight, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_STRAIGHTSINGLE));
                }
            }

            if (a.redblack != null && a.redblack.Length == 2)
            {
                if (a.redblack[1] != 0)
                {
                    CreateItem(a.redblack, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_REDBLACK));
                }
            }

            if (a.smallbig != null && a.smallbig.Length == 2)
            {
                if (a.smallbig[1] != 0)
                {
                    CreateItem(a.smallbig, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_SMALLBIG));
                }
            }

            if (a.evenodd != null && a.evenodd.Length == 2)
            {
                if (a.evenodd[1] != 0)
                {
                    CreateItem(a.evenodd, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_EVENODD));
                }
            }

            if (a.dozen != null && a.dozen.Length == 2)
            {
                if (a.dozen[1] != 0)
                {
                    CreateItem(a.dozen, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_DOZEN));
                }
            }

            if (a.head != null && a.head.Length == 2)
            {
                if (a.head[1] != 0)
                {
                    CreateItem(a.head, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_HEAD));
                }
            }

            if (a.evenoddbig != null && a.evenoddbig.Length == 2)
            {
                if (a.evenoddbig[1] != 0)
                {
                    CreateItem(a.evenoddbig, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_BIGEVENODD));
                }
            }

            if (a.evenoddsmall != null && a.evenoddsmall.Length == 2)
            {
                if (a.evenoddsmall[1] != 0)
                {
                    CreateItem(a.evenoddsmall, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_SMALLEVENODD));
                }
            }
        }

        private void CreateItem(float[] value, GameObject root, GameObject prefab, string type)
        {
            GameObject newItem = GameObject.Instantiate<GameObject>(prefab, root.transform);
            newItem.SetActive(true);
            newItem.GetComponentsInChildren<Text>()[0].text = type;

            string typeValue = string.Empty;
            switch (CurType)
            {
                case PayoutOrLimit.Payout:
                    typeValue = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_VALUE);
                    typeValue = typeValue.Replace(STR_TYPE_LEFT, value[0] + string.Empty);
                    typeValue = typeValue.Replace(STR_TYPE_RIGHT, value[1] + string.Empty);
                    break;
                case PayoutOrLimit.Limit:
                    typeValue = UIGame7Config.GetShortAmount((int)value[0]) + " - " + UIGame7Config.GetShortAmount((int)value[1]);
                    break;
                default:
                    break;
            }
            
            newItem.GetComponentsInChildren<Text>()[1].text = typeValue;
        }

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
