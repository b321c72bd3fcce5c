/*
 * Builds the in-game chip store on top of Unity IAP and reports purchases to the game server. On
 * the first Start it picks the display names and product ids from the skin, audit and channel
 * settings, then registers them and starts IAP initialization. OnInitialized fills the page with
 * one item per product; clicking an item runs PurchaseButtonClick, which asks for confirmation and
 * then starts the purchase. ProcessPurchase sends the receipt to the server, and
 * PurchaseSubsAddChipOk handles the server's chip-added event and shows the result. The static
 * controller and pending product are shared by every page instance and reset in OnDestroy.
 */
using System;
using System.Collections.Generic;
using ClientProto;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.UI;

/// <summary>
/// 商店界面
/// </summary>
public class UIStorePage : MonoBehaviour, IStoreListener
{
    [SerializeField] private Button m_CloseButton; //close button
    [SerializeField] private GameObject m_ProductContent; //Product content
    [SerializeField] private GameObject m_ProductItemPrefab; //Product item prefab
    /// <summary>
    /// Indexed by product position; positions past the end of the array reuse its last sprite.
    /// </summary>
    [SerializeField] private Sprite[] m_ChipsImageSprites; //筹码图片

    /// <summary>
    /// Static, so it outlives one page instance; Start skips IAP setup while it is non-null, and
    /// OnDestroy clears it so the next page initializes again.
    /// </summary>
    public static IStoreController m_Controller = null; //真正的IAP-内购系统管理器
    private IGooglePlayStoreExtensions m_GooglePlayStoreExtensions; //谷歌商店扩展
    private ITransactionHistoryExtensions m_TransactionHistoryExtensions; //流水记录拓展

    /// <summary>
    /// While non-null, PurchaseButtonClick refuses new purchases; PurchaseSubsAddChipOk passes it
    /// to ConfirmPendingPurchase and then clears it.
    /// </summary>
    public static UnityEngine.Purchasing.Product m_ProductWaitServer = null; //Product wait server result.
    private bool m_IsGooglePlayStoreSelected = false; //Catch platform selection
    private bool m_IsCloudMoolahStoreSelected = false; //Determine if user is using CloudMoolah
    private bool m_FetchReceiptPayloadOnPurchase = false; //Fetch receipt payload on purchase
    /// <summary>
    /// Set only after the player confirms a purchase; ProcessPurchase and OnPurchaseFailed clear
    /// it.
    /// </summary>
    private bool m_PurchaseInProgress = false; //Has a purchase action concluded and been validated?

    // IDs for products our service offers, and is available from the platform stores
    private readonly string[] m_ProductIds = new string[]
    {
        "com.alsatro.chi.new.10000gold", "com.alsatro.chi.new.25000gold", "com.alsatro.chi.new.50000gold",
        "com.alsatro.chi.new.100000gold", "com.alsatro.chi.new.200000gold", "com.alsatro.chi.new.500000gold"
    };

    #region 筹码包的配置相关参数

    /// <summary>
    /// "PF" is replaced in place by the bundle channel prefix in Start, which is why this array is
    /// not readonly; used for skin 5 and skin 6 builds.
    /// </summary>
    private string[] m_NameChangeProductIds = new string[]
    {
        "PF.new.10000gold", "PF.new.25000gold",
        "PF.new.50000gold", "PF.new.100000gold",
        "PF.new.200000gold", "PF.new.500000gold"
    };

    /// <summary>
    /// Same rewrite as the array above, used by builds that are neither skin 5 nor skin 6.
    /// </summary>
    private string[] m_NameChangeProductIds_2 = new string[]
    {
        "PF.new2.10000gold", "PF.new2.25000gold",
        "PF.new2.50000gold", "PF.new2.100000gold",
        "PF.new2.200000gold", "PF.new2.500000gold"
    };

    // Names of the products. Must correspond to above m_ProductIds
    private readonly string[] m_ProductNames = new string[]
        {"10000gold", "25000gold", "50000gold", "100000gold", "200000gold", "500000gold"};

    // The name of products to show to player. Must correspond to above m_ProductIds
    private readonly string[] m_ProductNamesForShow = new string[]
        { "100,000", "275,000", "650,000", "1,400,000", "3,000,000", "8,000,000"};

    /// <summary>
    /// Holds the same values as m_ProductNamesForShow but is chosen through the skin 5 and 6 branch
    /// in Start.
    /// </summary>
    private readonly string[] m_ProductNamesShowForSkin5AndSkin6 = new string[]
        { "100,000", "275,000", "650,000", "1,400,000", "3,000,000", "8,000,000"};

    //Note: Usage to show mony without the last two zero.
    private readonly string[] m_ProductNamesShowForSkin6 = new string[]
        {"1,000", "2,750", "6,500", "14,000", "30,000", "80,000"};

    /// <summary>
    /// Set once in Start to one of the display-name arrays; entry i labels the i-th product in
    /// ShowProducts.
    /// </summary>
    private string[] _realProductNamesForShow = null;

    #endregion 筹码包的配置相关参数

    //产品列表与产品显示的实体id产品绑定
    private Dictionary<string, UIStorePageItem> m_ProductItemsDic = new Dictionary<string, UIStorePageItem>();

    //清空替换内容
    private void ClearContents()
    {
        // Each item's GameObject is destroyed before the dictionary is cleared, so no UI entry is
        // left without a key.
        foreach (var kv in m_ProductItemsDic)
        {
            Destroy(kv.Value.gameObject);
        }

        m_ProductItemsDic.Clear();
    }

    private void InitUI()
    {
        ClearContents();
    }

    private void Start()
    {
        // Everything below this early return runs only when no controller exists yet, including
        // the display-name choice and the chip-event subscription.
        m_CloseButton.onClick.AddListener(OnCloseButtonClick);
        //更新筹码
        if (m_Controller != null)
        { //initialized ok
            Debug.Log("initialized ok");
            return;
        }

        //按渠道换
        if (LoginManager.IsSkin5 || LoginManager.IsSkin6)
        {
            // Skin 5 and 6 show full amounts, except skin 6 during an App Store audit, which shows
            // amounts without the last two zeros.
            _realProductNamesForShow = m_ProductNamesShowForSkin5AndSkin6;
            if (LoginManager.GetInstance().IsAppStoreAudit() && LoginManager.IsSkin6)
            {
                _realProductNamesForShow = m_ProductNamesShowForSkin6;
            }
        }
        else
        {
            // Other builds show full amounts, switching to the shortened list only when both the
            // audit and audit-pay conditions hold.
            _realProductNamesForShow = m_ProductNamesForShow;
            if (LoginManager.GetInstance().IsAppStoreAudit() && LoginManager.IsAuditPayEnv())
            {
                _realProductNamesForShow = m_ProductNamesShowForSkin6;
            }
        }

        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);

        // True only on Android with the Google Play app store selected.
        m_IsGooglePlayStoreSelected = (Application.platform == RuntimePlatform.Android && module.appStore == AppStore.GooglePlay);
        m_IsCloudMoolahStoreSelected = false;

        // Define purchasing products.
        //每次筹码数一样，但是通过前缀判断渠道不同使用不同的订单号
        string channelPrefix = LoginManager.GetInstance().GetBundleInnerChannel();

        string[] productIds = null;
        if (string.IsNullOrEmpty(channelPrefix))
        { //包体内无渠道信息则全用原始的
            // With no channel prefix the fixed ids are registered; with a prefix, a value such as
            // "XY" turns "PF.new.10000gold" into "XY.new.10000gold".
            productIds = m_ProductIds;
        }
        else //包体内带渠道信息则按渠道生成包体
        {
            if (LoginManager.IsSkin5 || LoginManager.IsSkin6)
            {
                //使用渠道prefix替换PF
                for (int i = 0; i < m_NameChangeProductIds.Length; i++)
                {
                    m_NameChangeProductIds[i] = m_NameChangeProductIds[i].Replace("PF", channelPrefix);
                }

                productIds = m_NameChangeProductIds;
            }
            else
            {
                //使用渠道prefix替换PF
                for (int i = 0; i < m_NameChangeProductIds_2.Length; i++)
                {
                    m_NameChangeProductIds_2[i] = m_NameChangeProductIds_2[i].Replace("PF", channelPrefix);
                }

                productIds = m_NameChangeProductIds_2;
            }
        }

        // Each id is registered as a consumable, so it can be bought repeatedly, with the same id
        // used as its Google Play identifier.
        for (int i = 0; productIds != null && i < productIds.Length; i++)
        {
            builder.AddProduct(productIds[i], ProductType.Consumable, new IDs
            {
                {productIds[i], GooglePlay.Name}
            });
        }

        // Initialization is asynchronous; the result arrives later through OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);

        Debug.Log("start initiialize now");
        //订阅筹码添加成功消息
        GlobalEventNotify.GetInstance().AddEventListener(LobbyManager.EVENT_SUBS_ADD_CHIPS, PurchaseSubsAddChipOk);
    }

    private void ShowProducts(Product[] products)
    {
        //每次重载删除旧的显示
        ClearContents();
        // This check only logs; the loop below still reads products.Length.
        if (products == null)
        {
            Debug.LogError("Have no products form server.");
        }

        // Products, display names and sprites are matched purely by index. With six products and
        // four sprites, items 4 and 5 both get sprite 3.
        for (int i = 0; i < products.Length; i++)
        {
            var item = GameObject.Instantiate(m_ProductItemPrefab.gameObject);
            item.transform.SetParent(m_ProductContent.transform, false);
            item.SetActive(true);
            var storeItem = item.GetComponent<UIStorePageItem>();
            storeItem.init(_realProductNamesForShow[i], products[i], PurchaseButtonClick,
                m_ChipsImageSprites[(i < m_ChipsImageSprites.Length ? i : (m_ChipsImageSprites.Length - 1))]);
            // Keyed by product definition id; a repeated id overwrites the earlier entry while its
            // GameObject stays in the content.
            m_ProductItemsDic[products[i].definition.id] = storeItem;
        }
    }

    /// <summary>
    /// Received Add chips.
    /// </summary>
    private void PurchaseSubsAddChipOk(int evt, System.Object param)
    {
        //检查Product商品信息
        SC_SUBS_ADD_CHIPS pkg = (SC_SUBS_ADD_CHIPS)param;
        // Passes the server's lifetime recharge total to LoginManager before the purchase message
        // is built.
        LoginManager.GetInstance().ShowTotalHistoryRechargeMoney(pkg.TotalHistoryRechargeMoney);
        if (LoginManager.GetInstance().IsAppStoreAudit())
        {
            if (LoginManager.IsSkin6 || LoginManager.IsAuditPayEnv())
            {
                // Matches the shortened display names; for example 100000 becomes 1000, shown as
                // "1,000".
                pkg.Money = pkg.Money / 100; //1 - 80
            }
        }

        ShowMessageBox(enMessageBoxType.enMessageBoxType_OK, "Purchase Success",
            string.Format("Purchase {0} success.", GameHelper.GetMoneyStr(pkg.Money)), result =>
            {
                // The chip-update event is dispatched only when the player closes the success box.
                GlobalEventNotify.GetInstance().DispatchEvent((int)Constant.EventDefine.OnPlayerChipsUpdatePost, null);
                UIManager.HideUI(UIManager.GetMessageBoxPageType());
            });
        // Tells Unity IAP to finish the transaction held in m_ProductWaitServer, then clears it so
        // new purchases are allowed.
        m_Controller.ConfirmPendingPurchase(m_ProductWaitServer);
        m_ProductWaitServer = null;
    }

    private void ShowMessageBox(enMessageBoxType type, string title, string content, OnConfirmSelectedDelegate callback)
    {
        // The message box is shown through UIManager; the callback is attached only if the page
        // and its component are found.
        GameObject page = UIManager.ShowUI(UIManager.GetMessageBoxPageType(), false);
        if (page)
        {
            UIMessageBoxPage messageBox = page.GetComponent<UIMessageBoxPage>();
            if (messageBox != null)
            {
                messageBox.InitMessageBoxPage(type, title, content, callback);
            }
        }
    }

    private void ShowTips(string text)
    {
        GameObject page = UIManager.ShowUI(UIManager.GetTipsPageType(), false);
        if (page)
        {
            UITipsPage tipsPage = page.GetComponent<UITipsPage>();
            if (tipsPage != null)
            {
                // The tip is opened with a duration argument of one second.
                tipsPage.OpenTipsPage(text, 1f);
            }
        }
    }

    private void LogProductDefinitions()
    {
        var products = m_Controller.products.all;
        foreach (var product in products)
        {
            Debug.Log(string.Format("id: {0}\nstore-specific id: {1}\ntype: {2}\nenabled: {3}\n",
                product.definition.id,
                product.definition.storeSpecificId,
                product.definition.type.ToString(),
                product.definition.enabled ? "enabled" : "disabled"
            ));
        }
    }

    /// <summary>
    /// This will be called when Unity IAP has finished initialising.
    /// 当统一的IAP-内部AP购已经被初始化完成时
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("initialized success");
        // Stored in the static field so later pages and purchase callbacks can use it.
        m_Controller = controller;
        m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();
        m_TransactionHistoryExtensions = extensions.GetExtension<ITransactionHistoryExtensions>();

        // Removes any items from an earlier load before ShowProducts creates new ones.
        InitUI();

        Debug.Log("Available items:");
        foreach (var item in controller.products.all)
        {
            // Only purchasable products are logged here, but ShowProducts below receives all
            // products.
            if (item.availableToPurchase)
            {
                Debug.Log(string.Join("-",
                    new[]
                    {
                        item.metadata.localizedTitle,
                        item.metadata.localizedDescription,
                        item.metadata.isoCurrencyCode,
                        item.metadata.localizedPrice.ToString(),
                        item.metadata.localizedPriceString,
                        item.transactionID,
                        item.receipt
                    }));
            }
        }

        ShowProducts(m_Controller.products.all);
        LogProductDefinitions();
        m_ProductWaitServer = null;
    }

    /// <summary>
    /// This will be called when a purchase completes.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log("Purchase OK: " + args.purchasedProduct.definition.id);
        Debug.Log("Receipt: " + args.purchasedProduct.receipt);

        // Unblocks PurchaseButtonClick; m_ProductWaitServer is set and cleared again within this
        // method.
        m_PurchaseInProgress = false;

        if (args.purchasedProduct.definition.payouts != null)
        {
            Debug.Log("Purchase complete, paying out based on defined payouts");

            foreach (var payout in args.purchasedProduct.definition.payouts)
            {
                Debug.Log(String.Format("Granting {0} {1} {2} {3}", payout.quantity, payout.typeString, payout.subtype, payout.data));
            }
        }

        // The server request carries the product id, receipt and transaction id, serialized with
        // JsonUtility.
        m_ProductWaitServer = args.purchasedProduct;
        //IAP结账成功->发送服务器结账信息
        CS_SUBS_ADD_CHIPS cs = new CS_SUBS_ADD_CHIPS
        {
            cmd = (int)MessageCmd.CMD_SUBS_ADD_CHIPS,
            productId = args.purchasedProduct.definition.id,
            receipt = args.purchasedProduct.receipt,
            transactionID = args.purchasedProduct.transactionID
        };

        //To notify server.
        string sendMsg = JsonUtility.ToJson(cs);

        //To notify the server payout.
        NetManager.Send(sendMsg, false); //list发送
        m_ProductWaitServer = null;

        // Complete tells Unity IAP the transaction is finished, without waiting for the server
        // reply.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// This will be called is an attempted purchase fails.
    /// </summary>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Debug.Log("purcase faild" + item.definition.id);
        Debug.Log(r);
        Debug.Log("Store specific error code: " +
                  m_TransactionHistoryExtensions.GetLastStoreSpecificPurchaseErrorCode());
        // The failure description is read twice, once for the null check and once for the message.
        if (m_TransactionHistoryExtensions.GetLastPurchaseFailureDescription() != null)

        {
            Debug.Log("Purchase failure description message: " +
                      m_TransactionHistoryExtensions.GetLastPurchaseFailureDescription().message);
        }

        ShowMessageBox(enMessageBoxType.enMessageBoxType_OK, "Purchase Failed",
            string.Format("Purchase failed"), result => UIManager.HideUI(UIManager.GetMessageBoxPageType()));
        // Both purchase guards are cleared so the player can retry at once.
        m_PurchaseInProgress = false;
        m_ProductWaitServer = null;
    }

    private void OnDestroy()
    {
        _realProductNamesForShow = null;
        m_Controller = null;
        // Removes the listener that Start added for the chip-added event.
        GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(LobbyManager.EVENT_SUBS_ADD_CHIPS, PurchaseSubsAddChipOk);
    }

    private void OnCloseButtonClick()
    {
        // Destroying the page triggers OnDestroy, which clears the shared controller.
        Destroy(gameObject);
    }

    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            // Checks the network heartbeat each time the app regains focus.
            NetManager.CheckHeartBeat(); //有时弹窗后 断开
        }
    }
    /// <summary>
    /// IAP初始化失败回调
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Billing failed to initialize!");
        // Reasons other than these three are not logged beyond the line above.
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                Debug.Log("No products available for purchase!");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                Debug.Log("Billing disabled!");
                break;
        }

        // No controller is stored, so PurchaseButtonClick shows "Store error" until initialization
        // succeeds.
        m_ProductWaitServer = null;
    }

    /// <summary>
    /// 选择 产品 列表(索引) 进行内购->选择要购买的产品回调
    /// </summary>
    public void PurchaseButtonClick(string productId)
    {
        //产品检测
        if (m_ProductWaitServer != null)
        {
            ShowMessageBox(enMessageBoxType.enMessageBoxType_OK, "Purchasing",
                String.Format("Please wait. Purchasing is in progress."), result => UIManager.HideUI(UIManager.GetMessageBoxPageType()));
            return;
        }

        if (m_PurchaseInProgress == true)
        {
            Debug.Log("Please wait, purchase in progress");
            return;
        }

        if (m_Controller == null)
        {
            Debug.LogError("Purchasing is not initialized");
            ShowTips("Store error");
            return;
        }

        if (m_Controller.products.WithID(productId) == null)
        {
            Debug.LogError("No product has id " + productId);
            ShowTips("Store error");
            return;
        }

        string needShowName = string.Empty;
        // Only ids in m_ProductIds are matched, so for channel-prefixed ids the name in the prompt
        // stays empty.
        for (int i = 0; i < m_ProductIds.Length; i++)
        {
            if (m_ProductIds[i].Equals(productId))
            { //皮肤替换
                needShowName = _realProductNamesForShow[i];
            }
        }

        ShowMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "BUY",
            String.Format("Do you want to buy {0} chips ?", needShowName), result =>
            {
                UIManager.HideUI(UIManager.GetMessageBoxPageType());
                // The purchase starts only on OK; cancel just closes the box and leaves both
                // guards clear.
                if (result == enConfirmSelected.enMessageBoxType_OK)
                {
                    m_PurchaseInProgress = true;
                    // The product is looked up by id again at confirmation time rather than reused
                    // from the check above.
                    m_Controller.InitiatePurchase(m_Controller.products.WithID(productId), "developerPayload"); //这里面developerPayload是服务器发的透传字段
                }
            });
    }
}
