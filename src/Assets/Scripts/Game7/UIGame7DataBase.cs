/*
 * Manages a panel of four data pages (payout, statistic, history, limit), each itself a
 * UIGame7DataBase subclass found among this object's children. InitPages or MyStart must run
 * first: they look up the page components, initialise the statistic page and hide every page, and
 * the other methods use the fields they fill. After that, the open methods close the page
 * CurShowingPage points to, activate the chosen one and record it, so pages opened through them
 * replace one another. SetData and SetPageData forward incoming data to the matching page without
 * changing which one is visible.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataBase : MonoBehaviour
    {
        /// <summary>
        /// Selects a page in SetData, SetPageData and the open methods; Payout is 0 and the rest
        /// follow in order, so the values run 0 to 3.
        /// </summary>
        public enum enDataPageType
        {
            Payout = 0,
            Statistic,
            History,
            Limit
        }

        private UIGame7DataPayout mDataPayout;
        private UIGame7DataStatistic mDataStatistic;
        private UIGame7DataHistory mDataHistory;
        /// <summary>
        /// The limit page uses the payout component type and is told apart from mDataPayout only by
        /// hierarchy order, see InitPages.
        /// </summary>
        private UIGame7DataPayout mDataLimit;
        /// <summary>
        /// Page currently open, or null when none is; comparisons go through UnityEngine.Object
        /// equality, so a destroyed page also compares equal to null.
        /// </summary>
        private UIGame7DataBase CurShowingPage = null;

        /// <summary>
        /// Routes data to one page's own SetData by type; a value outside the four cases is
        /// ignored. Visibility is untouched, so hidden pages can be filled ahead of time.
        /// </summary>
        public void SetData(UIGame7DataBase.enDataPageType pageType, object data)
        {
            switch (pageType)
            {
                case UIGame7DataBase.enDataPageType.Statistic:
                    mDataStatistic.SetData(data);
                    break;

                case UIGame7DataBase.enDataPageType.History:
                    mDataHistory.SetData(data);
                    break;

                case UIGame7DataBase.enDataPageType.Payout:
                    mDataPayout.SetData(data);
                    break;

                case UIGame7DataBase.enDataPageType.Limit:
                    mDataLimit.SetData(data);
                    break;
            }
        }

        public bool IsStatisticPageShowing()
        {
            return (Object)this.CurShowingPage == (Object)this.mDataStatistic;
        }

        public bool CurIsStatisticPageOpen()
        {
            return (Object)this.CurShowingPage == (Object)this.mDataStatistic;
        }

        /// <summary>
        /// Hides a page by deactivating its GameObject; CurShowingPage is not touched here, so
        /// callers reset it themselves.
        /// </summary>
        private void Close()
        {
            this.gameObject.SetActive(false);
        }


        public void ShowDefaultPage()
        {
            // Opens the payout page only when nothing is open and the root reports a horizontal
            // screen, so a page already chosen is never replaced and other scene statuses leave
            // the panel empty.
            if ((Object)this.CurShowingPage == (Object)null && UIGame7Root.Instance.GetCurScenceStatus() == enSceneStatus.HorizontalScreen)
            {
                this.CurShowingPage = (UIGame7DataBase)this.mDataPayout;
                this.CurShowingPage.Show();
            }
        }


        public void SetPageData(UIGame7DataBase.enDataPageType pageType, object data)
        {
            switch (pageType)
            {
                case UIGame7DataBase.enDataPageType.Statistic:
                    this.mDataStatistic.SetData(data);
                    break;

                case UIGame7DataBase.enDataPageType.History:
                    this.mDataHistory.SetData(data);
                    break;

                case UIGame7DataBase.enDataPageType.Payout:
                    this.mDataPayout.SetData(data);
                    break;

                case UIGame7DataBase.enDataPageType.Limit:
                    this.mDataLimit.SetData(data);
                    break;
            }
        }

        /// <summary>
        /// Same check and result as ShowDefaultPage.
        /// </summary>
        public void OpenDefaultPage()
        {
            if ((Object)this.CurShowingPage == (Object)null && UIGame7Root.Instance.GetCurScenceStatus() == enSceneStatus.HorizontalScreen)
            {
                this.CurShowingPage = (UIGame7DataBase)this.mDataPayout;
                this.CurShowingPage.Show();
            }
        }

        public bool IsHistoryPageShowing()
        {
            return (Object)this.CurShowingPage == (Object)this.mDataHistory;
        }

        /// <summary>
        /// Must run while the pages are active: GetComponentInChildren and GetComponentsInChildren
        /// without an argument skip inactive objects, and this method ends by closing them.
        /// </summary>
        public void InitPages()
        {
            this.mDataPayout = this.GetComponentInChildren<UIGame7DataPayout>();
            this.mDataStatistic = this.GetComponentInChildren<UIGame7DataStatistic>();
            this.mDataHistory = this.GetComponentInChildren<UIGame7DataHistory>();
            // The second UIGame7DataPayout in hierarchy order is taken as the limit page, while
            // GetComponentInChildren above returned the first, so the payout page must come before
            // the limit page in the hierarchy.
            this.mDataLimit = (UIGame7DataPayout)this.GetComponentsInChildren<UIGame7DataPayout>()[1];
            // Only the statistic page gets an Init call, and it happens before the page is hidden.
            this.mDataStatistic.Init();
            this.mDataPayout.Close();
            this.mDataStatistic.Close();
            this.mDataHistory.Close();
            this.mDataLimit.Close();
        }

        public void ClearHistoryData()
        {
            this.mDataHistory.ClearData();
        }
        /// <summary>
        /// Returns whether a page ends up shown; the current page is closed first in every case.
        /// With toggle true and history open, requesting History finds the target equal to
        /// CurShowingPage, sets the field to null and returns false, while requesting Statistic
        /// shows it and returns true. With toggle false the target is shown again even if it was
        /// the page just closed.
        /// </summary>
        public bool OpenDataPage(UIGame7DataBase.enDataPageType pageType, bool toggle)
        {
            UIGame7DataBase game7DataBase = (UIGame7DataBase)null;
            if ((Object)this.CurShowingPage != (Object)null)
                this.CurShowingPage.Close();
            switch (pageType)
            {
                case UIGame7DataBase.enDataPageType.Statistic:
                    game7DataBase = (UIGame7DataBase)this.mDataStatistic;
                    break;
                case UIGame7DataBase.enDataPageType.History:
                    game7DataBase = (UIGame7DataBase)this.mDataHistory;
                    break;
                case UIGame7DataBase.enDataPageType.Payout:
                    game7DataBase = (UIGame7DataBase)this.mDataPayout;
                    break;
                case UIGame7DataBase.enDataPageType.Limit:
                    game7DataBase = (UIGame7DataBase)this.mDataLimit;
                    break;
            }
            if (toggle)
            {
                if ((Object)this.CurShowingPage != (Object)game7DataBase)
                    this.CurShowingPage = game7DataBase;
                else
                {
                    this.CurShowingPage = (UIGame7DataBase)null;
                    return false;
                }
            }
            else
                this.CurShowingPage = game7DataBase;
            this.CurShowingPage.Show();
            return true;
        }


        public bool CurIsHistoryPageOpen()
        {
            return (Object)this.CurShowingPage == (Object)this.mDataHistory;
        }



        private void Show()
        {
            this.gameObject.SetActive(true);
        }

        private void OnDestroy()
        {
            this.mDataPayout = (UIGame7DataPayout)null;
            this.mDataStatistic = (UIGame7DataStatistic)null;
            this.mDataHistory = (UIGame7DataHistory)null;
            this.mDataLimit = (UIGame7DataPayout)null;
            this.CurShowingPage = (UIGame7DataBase)null;
        }

        /// <summary>
        /// Clears the current page first so the next open call starts from none, then deactivates
        /// all four pages whichever was open.
        /// </summary>
        public void HideAllPages()
        {
            this.CurShowingPage = (UIGame7DataBase)null;
            this.mDataHistory.Close();
            this.mDataStatistic.Close();
            this.mDataPayout.Close();
            this.mDataLimit.Close();
        }

        /// <summary>
        /// Opens a page without toggling only when none is open; returns true if it did, or false
        /// leaving the current page in place.
        /// </summary>
        public bool OpenPageIfNone(UIGame7DataBase.enDataPageType pageType)
        {
            if ((Object)this.CurShowingPage == (Object)null)
            {
                this.ShowDataPage(pageType, false);
                return true;
            }
            else
                return false;
        }

        public bool CurPageIsHistory
        {
            get
            {
                return (Object)this.CurShowingPage == (Object)this.mDataHistory;
            }
        }



        /// <summary>
        /// Behaves like OpenPageIfNone.
        /// </summary>
        public bool SpecialOpen(UIGame7DataBase.enDataPageType pageType)
        {
            if ((Object)this.CurShowingPage == (Object)null)
            {
                this.ShowDataPage(pageType, false);
                return true;
            }
            else
                return false;
        }






        /// <summary>
        /// Same lookup and setup as InitPages, with the same need for the pages to be active when
        /// it runs.
        /// </summary>
        public void MyStart()
        {
            this.mDataPayout = this.GetComponentInChildren<UIGame7DataPayout>();
            this.mDataStatistic = this.GetComponentInChildren<UIGame7DataStatistic>();
            this.mDataHistory = this.GetComponentInChildren<UIGame7DataHistory>();
            this.mDataLimit = (UIGame7DataPayout)this.GetComponentsInChildren<UIGame7DataPayout>()[1];
            this.mDataStatistic.Init();
            this.mDataPayout.Close();
            this.mDataStatistic.Close();
            this.mDataHistory.Close();
            this.mDataLimit.Close();
        }

        /// <summary>
        /// Clears only the history page's rows; other pages keep their data.
        /// </summary>
        public void ClearData()
        {
            this.mDataHistory.ClearData();
        }

        /// <summary>
        /// Same steps as OpenDataPage; OpenPageIfNone and SpecialOpen call this with toggle false.
        /// </summary>
        public bool ShowDataPage(UIGame7DataBase.enDataPageType pageType, bool toggle)
        {
            UIGame7DataBase game7DataBase = (UIGame7DataBase)null;
            if ((Object)this.CurShowingPage != (Object)null)
                this.CurShowingPage.Close();
            switch (pageType)
            {
                case UIGame7DataBase.enDataPageType.Statistic:
                    game7DataBase = (UIGame7DataBase)this.mDataStatistic;
                    break;
                case UIGame7DataBase.enDataPageType.History:
                    game7DataBase = (UIGame7DataBase)this.mDataHistory;
                    break;
                case UIGame7DataBase.enDataPageType.Payout:
                    game7DataBase = (UIGame7DataBase)this.mDataPayout;
                    break;
                case UIGame7DataBase.enDataPageType.Limit:
                    game7DataBase = (UIGame7DataBase)this.mDataLimit;
                    break;
            }
            if (toggle)
            {
                if ((Object)this.CurShowingPage != (Object)game7DataBase)
                    this.CurShowingPage = game7DataBase;
                else
                {
                    this.CurShowingPage = (UIGame7DataBase)null;
                    return false;
                }
            }
            else
                this.CurShowingPage = game7DataBase;
            this.CurShowingPage.Show();
            return true;
        }

        public bool HistoryPageIsOpen()
        {
            return (Object)this.CurShowingPage == (Object)this.mDataHistory;
        }

        /// <summary>
        /// Same as HideAllPages.
        /// </summary>
        public void CloseAllPage()
        {
            this.CurShowingPage = (UIGame7DataBase)null;
            this.mDataHistory.Close();
            this.mDataStatistic.Close();
            this.mDataPayout.Close();
            this.mDataLimit.Close();
        }
    }
}
