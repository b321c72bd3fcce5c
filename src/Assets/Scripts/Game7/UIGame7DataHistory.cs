/*
 * Shows history as two parallel lists, one under a horizontal content object and one under a
 * vertical one, each built from its own prefab. SetData or ApplyData takes one HistoryData entry,
 * optionally clears both lists, and writes a row into each. Clicking a row reads its period, type
 * and name back and asks UIGame7Root for the detail of that entry.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataHistory : UIGame7DataBase
    {
        [SerializeField]
        private GameObject mContentH;
        [SerializeField]
        private GameObject mContentV;
        [SerializeField]
        private GameObject mItemPrefabH;
        [SerializeField]
        private GameObject mItemPrefabV;
        private readonly string STR_FORMAT_WIN = "{WIN}";
        private readonly string STR_FORMAT_NUM = "{NUM}";



        private void OnDestroy()
        {
            this.mContentH = null;
            this.mContentV = null;
            this.mItemPrefabH = null;
            this.mItemPrefabV = null;
        }


        public void RemoveAllItems()
        {
            this.ClearAllChild();
        }

        public void ClearData()
        {
            this.ClearAllChild();
        }

        /// <summary>
        /// Entries with an empty periode add no row. Text children are filled by index in the order
        /// game, periode, type, amount, balance, so the prefab's Text order must match. Any
        /// exception is logged and only this row is lost, so the other list is still written.
        /// </summary>
        private void WriteData(GameObject parent, GameObject prefab, HistoryData data)
        {
            if (!string.IsNullOrEmpty(data.periode))
            {
                try
                {
                    GameObject item = Object.Instantiate<GameObject>(prefab, parent.transform);
                    item.SetActive(true);
                    item.GetComponentsInChildren<Text>()[0].text = data.game;
                    item.GetComponentsInChildren<Text>()[1].text = data.periode;
                    item.GetComponentsInChildren<Text>()[2].text = data.type;
                    item.GetComponentsInChildren<Text>()[3].text = GameHelper.GetMoneyStr(data.amount);
                    item.GetComponentsInChildren<Text>()[4].text = GameHelper.GetMoneyStr(data.balance);
                    UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>()[3], 18);
                    UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>()[4], 18);
                    // The room id is stored as the object name; HandleWinLoseClick parses it back
                    // as the history id.
                    item.name = data.roomId.ToString();
                    // The ScrollRect is looked up two levels above the content object; 1 moves the
                    // list back to the top after each row.
                    parent.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                    item.GetComponent<Button>().onClick.AddListener((() => this.HandleWinLoseClick(item.gameObject)));
                    UIGame7Root.Instance.AddUnderline(item.GetComponentsInChildren<Text>()[2]);
                }
                catch (System.Exception ex)
                {
                    Debug.LogError("history write data error" + ex.Message);
                }
            }
        }

        private void Start()
        {
        }


        /// <summary>
        /// Same as SetData.
        /// </summary>
        public void ApplyData(object data)
        {
            HistoryData historyData = (HistoryData)data;
            if (!historyData.isAdd)
                this.ClearAllChild();
            this.WriteData(this.mContentH, this.mItemPrefabH, historyData);
            this.WriteData(this.mContentV, this.mItemPrefabV, historyData);
        }
        public void SetData(object data)
        {
            HistoryData historyData = (HistoryData)data;
            // isAdd false replaces the lists: a first entry with isAdd false clears both, and
            // later entries with isAdd true are appended after it.
            if (!historyData.isAdd)
                this.ClearAllChild();
            this.WriteData(this.mContentH, this.mItemPrefabH, historyData);
            this.WriteData(this.mContentV, this.mItemPrefabV, historyData);
        }


        private void OnEnable()
        {
            // Content returns to its origin each time the page is enabled, so reopening shows the
            // list from its start.
            mContentH.transform.localPosition = Vector2.zero;
            mContentV.transform.localPosition = Vector2.zero;
        }

        private void ClearAllChild()
        {
            // Destroy is deferred until the end of the frame, so childCount stays fixed during the
            // loop and each child is visited.
            for (int index = 0; index < mContentH.transform.childCount; ++index)
                Object.Destroy(mContentH.transform.GetChild(index).gameObject);
            for (int index = 0; index < mContentV.transform.childCount; ++index)
                Object.Destroy(mContentV.transform.GetChild(index).gameObject);
        }

        private void HandleWinLoseClick(GameObject item)
        {
            try
            {
                int periode;
                // Children are found by name, not by the index order WriteData used. If the period
                // or the name does not parse as an int, nothing is sent, and a missing child
                // throws and is logged.
                if (int.TryParse(item.transform.Find("text_periode").GetComponent<Text>().text, out periode))
                {
                    string text = item.transform.Find("text_type").GetComponent<Text>().text;
                    int historyId;
                    if (int.TryParse(item.transform.name, out historyId))
                        UIGame7Root.Instance.SendHistoryDetail(periode, text, historyId);
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError("win lose click error " + ex.Message);
            }
        }
    }
}
