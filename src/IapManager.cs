/*
 * Handles in-app purchases: requests go out through SJ.Instance.pay, and confirmed product ids are
 * turned into rewards, saved flags and store UI refreshes. One instance survives scene loads and
 * is reached through Instance. Unity IAP purchases arrive in ProcessPurchase, which either grants
 * at once or first posts the receipt to a validation server, while external callbacks arrive as
 * product id strings through the Success_ methods. Both routes end in one of two
 * handlePurchaseSuccess overloads, which share the isBuy flag and the loadingBlockOn and
 * loadingBlockOff actions, each invoked only when assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Boomlagoon.JSON;
using UnityEngine;

using UnityEngine.Purchasing;

using Percent.Api.ValidateReceipt;
using Percent.Event;
using Percent;
using com.adjust.sdk;
using UnityEngine.UI;

public class IapManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// When true, ProcessPurchase validates the receipt with the server before granting;
    /// RestorePurchases and RestoreCheck set it back to false.
    /// </summary>
    bool checkReceipt;
    PercentTracker percentTracker;

    /// <summary>
    /// First-in, first-out queue of product ids filled by payCallBackHW and drained one per call by
    /// payCallBackWithHW; it is static, so it outlives this instance.
    /// </summary>
    public static ArrayList payItems = new ArrayList();
    // Unity IAP objects
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    [Header("etc")]
    public string inapp_no_ads;
    public string inapp_coin_double;
    public string inapp_pack_starter;
    public string inapp_pack_knight;
    public string inapp_pack_royal;
    public string inapp_pack_superroyal;

    [Header("Diamond")]
    public string inapp_diamond_small;
    public string inapp_diamond_middle;
    public string inapp_diamond_large;
    public string inapp_diamond_large2;
    public string inapp_diamond_large3;



    private static IapManager sInstance;
    /// <summary>
    /// Assigned only in Awake; the setter is empty, so writes through Instance are ignored.
    /// </summary>
    public static IapManager Instance
    {
        get
        {
            return sInstance;
        }
        private set { }
    }

    /// <summary>
    /// Maps a pet name to EPet; any other string leaves EPet.NONE, which is still granted, equipped
    /// and saved. The UI_Pet refreshes run after SaveData, so the pet screens show the stored
    /// state.
    /// </summary>
    public void Success_GetPet(string msg)
    {
        EPet getPet = EPet.NONE;

        switch (msg)
        {
            case "DRAGON":
                getPet = EPet.DRAGON;
                break;
            case "GHOST":
                getPet = EPet.GHOST;
                break;
            case "FAIRY":
                getPet = EPet.FAIRY;
                break;
            case "CAT":
                getPet = EPet.CAT;
                break;
        }

        AudioManager.Instance.PlaySFX("ui_equip");
        PlayerInfo.Instance.GetPet(getPet);
        PlayerInfo.Instance.myData.myPet = getPet;
        PlayerInfo.Instance.SaveData();
        UI_Pet.Instance.PetRefresh();
        UI_Pet.Instance.PetSlotRefresh();
    }

    /// <summary>
    /// Both handlePurchaseSuccess overloads, the restore paths and the failure callbacks below call
    /// loadingBlockOff, so a block raised for a purchase or restore is released on those outcomes.
    /// </summary>
    public Action loadingBlockOn;
    public Action loadingBlockOff;

    /// <summary>
    /// Receipt validation endpoints; sendPostReceipt switches to the second one in debug builds.
    /// </summary>
    private string receiptUrl = "https://api.receipts.example/v3/receipt/validation";
    private string receiptDevUrl = "https://adev.receipts.example/v3/receipt/validation";
    private string gameID = string.Empty;
    /// <summary>
    /// Sent as the uuid form field; replaced by UUIDLoader's value when one exists, otherwise this
    /// initial value is sent.
    /// </summary>
    private string uuid = "0000";

    private const string PUBLICKEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    /// <summary>
    /// Gates analytics events and, in the PurchaseEventArgs overload, Startup receipt validation;
    /// both handlePurchaseSuccess overloads reset it to false at their end, so it covers a single
    /// purchase.
    /// </summary>
    bool isBuy;

    private void Awake()
    {
        // Keeps the first instance across scene loads and destroys any later copy, so
        // percentTracker is read only on the surviving instance.
        if (sInstance == null)
        {
            percentTracker = GetComponent<PercentTracker>();
            sInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }




    /// <summary>
    /// m_StoreController is static and set only in OnInitialized, so once a store connection exists
    /// a later instance skips this setup.
    /// </summary>
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {

            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }

    }


    static Dictionary<string, int> qa;
    /// <summary>
    /// Only queues the id; nothing is bought until payCallBackWithHW runs.
    /// </summary>
    public void payCallBackHW(string msg)
    {
        payItems.Add(msg);
    }
    /// <summary>
    /// Takes the oldest queued id, scrolls the main UI to index 4 and buys it; the pay-stop panel
    /// then stays visible while more ids wait. Example: with two queued ids, one call buys the
    /// first and shows the panel because one id remains.
    /// </summary>
    private void payCallBackWithHW()
    {
        if (UIMainManager.Instance != null && payItems.Count > 0)
        {
            UIMainManager.Instance.ScrollMoveIndex(4);
            BuyProductID((string)payItems[0]);
            UIMainManager.Instance.payStopPanel.SetActive(false);
            payItems.RemoveAt(0);
        }

        if (payItems.Count == 0)
        {
            UIMainManager.Instance.payStopPanel.SetActive(false);
        }
        else
        {
            UIMainManager.Instance.payStopPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Waits 3 seconds, scrolls to index 4 and hides the pay-stop panel, then after another half
    /// second buys a fixed pack id through BuyProductID.
    /// </summary>
    IEnumerator payCallBack()
    {
        Debug.Log("----------------------1-----------------------------");
        yield return new WaitForSeconds(3);
        Debug.Log("----------------------2-----------------------------");
        UIMainManager.Instance.ScrollMoveIndex(4);
        UIMainManager.Instance.payStopPanel.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Debug.Log("----------------------3-----------------------------");
        BuyProductID("royalblade_pack_royal");
    }


    /// <summary>
    /// Because IsInitialized reports true, this logs and returns without reaching RestorePurchases.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            Debug.Log("init return");
            return;
        }

        RestorePurchases();
    }


    /// <summary>
    /// Same as Success_handlePurchaseSuccess but scrolls the main UI to index 4 first; a null id is
    /// ignored.
    /// </summary>
    public void Success_handlePurchaseSuccessHW(string msg)
    {
        Debug.Log("-------------------pay success call back:" + msg);
        if (msg != null)
        {
            UIMainManager.Instance.ScrollMoveIndex(4);
            handlePurchaseSuccess(msg);
        }
    }

    /// <summary>
    /// Returns true in every case, without looking at m_StoreController.
    /// </summary>
    private bool IsInitialized()
    {
        return true;
    }


    /// <summary>
    /// Each Buy method forwards its inspector id to BuyProductID and grants nothing itself; the
    /// reward comes only through a success callback.
    /// </summary>
    public void BuyNoADS()
    {
        BuyProductID(inapp_no_ads);
    }

    public void BuyCoinDouble()
    {
        BuyProductID(inapp_coin_double);
    }



    public void BuyDiamondSmall()
    {
        BuyProductID(inapp_diamond_small);
    }

    public void BuyDiamondMiddle()
    {
        BuyProductID(inapp_diamond_middle);
    }

    public void BuyDiamondLarge()
    {
        BuyProductID(inapp_diamond_large);
    }

    public void BuyDiamondLarge2()
    {
        BuyProductID(inapp_diamond_large2);
    }

    public void BuyDiamondLarge3()
    {
        BuyProductID(inapp_diamond_large3);
    }

    public void BuyStarterPack()
    {
        BuyProductID(inapp_pack_starter);
    }

    public void BuyKnightPack()
    {
        BuyProductID(inapp_pack_knight);
    }

    public void BuyRoyalPack()
    {
        BuyProductID(inapp_pack_royal);
    }

    public void BuySuperRoyalPack()
    {
        BuyProductID(inapp_pack_superroyal);
    }

    /// <summary>
    /// Named in BuyProductID's SJ.Instance.pay call; hands a non-null id to the string overload of
    /// handlePurchaseSuccess.
    /// </summary>
    public void Success_handlePurchaseSuccess(string msg)
    {
        Debug.Log("-------------------pay success call back:" + msg);
        if (msg != null)
        {
            handlePurchaseSuccess(msg);
        }
    }


    /// <summary>
    /// Only ids in this list reach SJ.Instance.pay, together with this GameObject's name and the
    /// name of Success_handlePurchaseSuccess; any other id is logged and dropped.
    /// </summary>
    public void BuyProductID(string productId)
    {
        Debug.Log("----------------------productId:" + productId);
        switch (productId)
        {
            case "royalblade_pack_starter":
            case "royalblade_pack_knight":
            case "royalblade_pack_royal":
            case "royalblade_pack_superroyal":
            case "royalblade_diamond_small":
            case "royalblade_diamond_middle":
            case "royalblade_diamond_large":
            case "royalblade_diamond_2800":
            case "royalblade_diamond_6000":
            case "royalblade_diamond_3000":
                SJ.Instance.pay(gameObject.name, "Success_handlePurchaseSuccess", productId);
                break;
        }
    }

    /// <summary>
    /// Shows the loading block for one second through RestoreCheck, then clears the Unity IAP
    /// transaction log; an exception there is logged and swallowed.
    /// </summary>
    public void MakeAndroidRestore()
    {
        RestoreCheck();

        try
        {
            UnityPurchasing.ClearTransactionLog();
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }

    /// <summary>
    /// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    /// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    /// </summary>
    public void RestorePurchases()
    {
        // Cleared first so that restored products reaching ProcessPurchase are granted directly,
        // without server validation.
        checkReceipt = false;
        if (loadingBlockOn != null) loadingBlockOn();

        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            if (loadingBlockOff != null) loadingBlockOff();
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.

            apple.RestoreTransactions((result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases
                    // are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

                    // Either outcome releases the loading block here, so on Apple platforms it
                    // stays up until the store answers; success also plays the purchase sound.
                    if (result)
                    {//복원
                        AudioManager.Instance.PlaySFX("ui_inapp_buy");
                        Debug.Log("****************\t\t\tRestore Successsss\t\t\t****************");
                        if (loadingBlockOff != null) loadingBlockOff();
                    }
                    else
                    {//실패
                        Debug.Log("****************\t\t\tRestore Failedddddd\t\t\t****************");
                        if (loadingBlockOff != null) loadingBlockOff();
                    }
                });
        }
        else
        {
            // Otherwise ...
            if (loadingBlockOff != null) loadingBlockOff();
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    /// <summary>
    /// Shows the loading block for a fixed second without contacting the store;
    /// RestoreCheckDirection removes it.
    /// </summary>
    public void RestoreCheck()
    {
        checkReceipt = false;
        if (loadingBlockOn != null) loadingBlockOn();
        StartCoroutine(RestoreCheckDirection());
    }

    private IEnumerator RestoreCheckDirection()
    {
        yield return new WaitForSeconds(1f);
        if (loadingBlockOff != null) loadingBlockOff();
    }


    /// <summary>
    /// Kept in static fields so they outlive this object; OnApplicationQuit clears them.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;

        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

    }

    /// <summary>
    /// Releases the loading block and logs the reason; nothing here retries initialization.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        if (loadingBlockOff != null) loadingBlockOff();
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Returns Complete at once, so the store treats the transaction as finished before any
    /// validation in sendPostReceipt ends; in that case the reward is granted later by the
    /// coroutine.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (checkReceipt)
        {
            StartCoroutine(sendPostReceipt(args));
        }
        else
        {
            handlePurchaseSuccess(args);
        }

        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Only logs and releases the block; no reward, sound or event follows.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed");
        if (loadingBlockOff != null) loadingBlockOff();
    }

    /// <summary>
    /// Clears the static store references so the next run starts with no controller.
    /// </summary>
    void OnApplicationQuit()
    {
        m_StoreController = null;
        m_StoreExtensionProvider = null;
    }


    /// <summary>
    /// Posts os, gameId, uuid and the Android payload as a form, waits up to about 10 seconds of
    /// accumulated frame time, then grants the purchase unless the reply text is exactly "false".
    /// </summary>
    private IEnumerator sendPostReceipt(PurchaseEventArgs args)
    {
        Debug.Log("Start receipt validation");
        string os = "android";
        string payload = buildAndroidPayload(args);

        Debug.Log("receipt payload : " + payload);

        // Read from Config on each validation rather than cached.
        gameID = Config.GAME_ID.ToString();

        if (UUIDLoader.hasUUID())
        {
            uuid = UUIDLoader.tryGetUUID();
        }
        // Create a form object for sending receipt data to the server
        WWWForm data = new WWWForm();
        data.AddField("os", os);
        data.AddField("gameId", gameID);
        data.AddField("uuid", uuid);
        data.AddField("payload", payload);
        // Create a download object
        string url = receiptUrl;
        Debug.Log("url : " + url + data.data.ToString());
        // Debug builds post to the dev endpoint; the URL logged above is the release one.
        if (Debug.isDebugBuild)
        {
            url = receiptDevUrl;
        }

        WWW www = new WWW(url, data);
        float timer = 0f;

        // Wait until the download is done
        while (!www.isDone)
        {
            // On timeout the purchase is granted and the request disposed before the loop is left.
            if (timer > 10)
            {
                Debug.Log("Receipt request time expired");
                handlePurchaseSuccess(args);
                www.Dispose();
                break;
            }

            timer += Time.deltaTime;
            yield return null;
        }

        yield return www;

        // Only an exact "false" withholds the reward; the block is released here because
        // handlePurchaseSuccess, which would release it, is not called.
        if (www.text.Equals("false"))
        {
            www.Dispose();
            if (loadingBlockOff != null) loadingBlockOff();
            yield break;
        }

        // A "true" reply and any other text both grant the reward; they differ only in the log
        // message.
        if (www.text.Equals("true"))
        {
            Debug.Log("Receipt validation SUCCESS. It's valid receipt.");
            handlePurchaseSuccess(args);
        }
        else
        {
            Debug.Log("Receipt validation No Response.");
            handlePurchaseSuccess(args);
        }

        www.Dispose();
    }

    //"packageName" to "${packageName}" </br>
    //"productId"   to "$productId" </br>
    //"token"       to "$token" </br>
    private string buildAndroidPayload(PurchaseEventArgs args)
    {
        // Builds {"packageName", "productId", "token"} from the app identifier, the product id and
        // the purchase token dug out of the store receipt.
        StringBuilder builder = new StringBuilder();
        builder.Append("{\"packageName\":\"");
        builder.Append(Application.identifier);
        builder.Append("\",\"productId\":\"");
        builder.Append(args.purchasedProduct.definition.id);
        builder.Append("\",\"token\":\"");

        //purchaseToken
        string receiptJsonStr = args.purchasedProduct.receipt;
        JSONObject receiptJson = JSONObject.Parse(receiptJsonStr);

        string payloadsJsonStr = receiptJson.GetString("Payload");


        // Removing backslashes turns the escaped inner JSON into plain quotes, so the cuts below
        // land at fixed offsets.
        payloadsJsonStr = payloadsJsonStr.Replace("\\", string.Empty);

        int frontCutNum = 7;
        int backCutNum = 3;
        // Example: after unescaping, the text holds "json":"{...}","signature"; the 7 characters
        // from the j of json through the quote after the colon are skipped, so the string now
        // starts at the inner object's brace.
        payloadsJsonStr = payloadsJsonStr.Substring(payloadsJsonStr.IndexOf("json") + frontCutNum);
        // The 3 characters before signature are the quote, comma and quote following the inner
        // object, so cutting there leaves just {...} for parsing.
        payloadsJsonStr = payloadsJsonStr.Remove(payloadsJsonStr.IndexOf("signature") - backCutNum);

        JSONObject payloadJson = JSONObject.Parse(payloadsJsonStr);

        string str = payloadJson.GetString("purchaseToken");

        builder.Append(str);
        builder.Append("\"}");
        return builder.ToString();
    }

    /// <summary>
    /// Handles an id from the external pay callback: the first inspector id that matches ordinally
    /// picks the reward, and a hard-coded 3000-diamond id is also accepted. No match logs a failure
    /// and skips the sound and events, but still releases the loading block.
    /// </summary>
    private void handlePurchaseSuccess(string id)
    {
        bool isSuccess = true;

        if (string.Equals(id, inapp_no_ads, StringComparison.Ordinal))
        {
            // No-ads and double-coin are persistent flags saved immediately, so they hold even
            // when no main UI exists to refresh.
            PlayerInfo.Instance.myData.isRemoveADS = true;
            PlayerInfo.Instance.SaveData();

            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.NoAdsCheck();

            }

            if (isBuy)
            {


            }
        }
        else if (string.Equals(id, inapp_coin_double, StringComparison.Ordinal))
        {
            //코인 2배
            PlayerInfo.Instance.myData.isDoubleCoin = true;
            PlayerInfo.Instance.SaveData();

            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.DoubleCoinCheck();
            }

            if (isBuy)
            {

            }
        }
        else if (string.Equals(id, inapp_diamond_small, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyDiamondSmallSuccess();
            }

            if (isBuy)
            {


            }
        }
        else if (string.Equals(id, inapp_diamond_middle, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {

                UIMainManager.Instance.ui_store.BuyDiamondMiddleSuccess();
            }

            if (isBuy)
            {


            }
        }
        else if (string.Equals(id, inapp_diamond_large, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {

                UIMainManager.Instance.ui_store.BuyDiamondLargeSuccess();
            }

            if (isBuy)
            {


            }
        }

        else if (string.Equals(id, inapp_diamond_large2, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyDiamondLargeSuccess2();
            }

            if (isBuy)
            {


            }
        }

        else if (string.Equals(id, inapp_diamond_large3, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyDiamondLargeSuccess3();
            }

            if (isBuy)
            {


            }
        }

        else if (string.Equals(id, inapp_pack_starter, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyStarterPackSuccess();
                UIMainManager.Instance.ui_store.PackCheck();
            }

            if (isBuy) { }
        }
        else if (string.Equals(id, inapp_pack_knight, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyKnightPackSuccess();
                UIMainManager.Instance.ui_store.PackCheck();
            }

            if (isBuy) { }
        }
        else if (string.Equals(id, inapp_pack_royal, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyRoyalPackSuccess();
                UIMainManager.Instance.ui_store.PackCheck();
            }

            if (isBuy) { }
        }
        else if (string.Equals(id, inapp_pack_superroyal, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuySuperRoyalPackSuccess();
                UIMainManager.Instance.ui_store.PackCheck();
            }

            if (isBuy) { }
        }
        else if (string.Equals(id, "royalblade_diamond_3000", StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                // The 3000 diamonds are added only when the main UI exists; without it this id
                // still counts as a success.
                PlayerInfo.Instance.AddDiamond(3000, true, 0f, 0.5f);
            }

            if (isBuy)
            {


            }
        }
        else
        {
            isSuccess = false;
            Debug.Log("PURCHASE FAILED");
        }

        // Released on every outcome, matched or not.
        if (loadingBlockOff != null) loadingBlockOff();

        if (isSuccess)
        {
            AudioManager.Instance.PlaySFX("ui_inapp_buy");

            if (isBuy)
            {
                if (percentTracker != null)
                {
                    percentTracker.triggerInAppPurchase(id);
                }
                // Analytics events are sent only for purchases flagged by isBuy.
                Startup.Instance.SendEvent("_BUY" + id);
                Startup.Instance.SendEvent("_BUY_PruchaseCount");
            }
            Debug.Log(id + " Buy Success");
        }
        // Reset so the next purchase goes unreported unless flagged again.
        isBuy = false;
    }

    /// <summary>
    /// Store-side counterpart of the string overload, keyed on the product definition id; with
    /// isBuy set it also passes each product to Startup.ValidateReceipt with a price string and a
    /// Consume or NonConsume label. It has no branch for the 3000-diamond id, so that id ends as a
    /// failure here.
    /// </summary>
    private void handlePurchaseSuccess(PurchaseEventArgs args)
    {
        bool isSuccess = true;

        if (string.Equals(args.purchasedProduct.definition.id, inapp_no_ads, StringComparison.Ordinal))
        {
            PlayerInfo.Instance.myData.isRemoveADS = true;
            PlayerInfo.Instance.SaveData();

            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.NoAdsCheck();

            }

            if (isBuy)
            {
                // No-ads and double-coin are reported as NonConsume, while every diamond and pack
                // product is reported as Consume.
                Startup.Instance.ValidateReceipt(PUBLICKEY, args, "2.99", "NonConsume");
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, inapp_coin_double, StringComparison.Ordinal))
        {
            //코인 2배
            PlayerInfo.Instance.myData.isDoubleCoin = true;
            PlayerInfo.Instance.SaveData();

            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.DoubleCoinCheck();
            }

            if (isBuy)
            {
                Startup.Instance.ValidateReceipt(PUBLICKEY, args, "2.99", "NonConsume");
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, inapp_diamond_small, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyDiamondSmallSuccess();
            }

            if (isBuy)
            {
                Startup.Instance.ValidateReceipt(PUBLICKEY, args, "1.99", "Consume");
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, inapp_diamond_middle, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {

                UIMainManager.Instance.ui_store.BuyDiamondMiddleSuccess();
            }

            if (isBuy)
            {
                Startup.Instance.ValidateReceipt(PUBLICKEY, args, "3.99", "Consume");
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, inapp_diamond_large, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {

                UIMainManager.Instance.ui_store.BuyDiamondLargeSuccess();
            }

            if (isBuy)
            {
                Startup.Instance.ValidateReceipt(PUBLICKEY, args, "7.99", "Consume");
            }
        }

        else if (string.Equals(args.purchasedProduct.definition.id, inapp_diamond_large2, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyDiamondLargeSuccess2();
            }

            if (isBuy)
            {
                Startup.Instance.ValidateReceipt(PUBLICKEY, args, "15.99", "Consume");
            }
        }

        else if (string.Equals(args.purchasedProduct.definition.id, inapp_diamond_large3, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyDiamondLargeSuccess3();
            }

            if (isBuy)
            {
                Startup.Instance.ValidateReceipt(PUBLICKEY, args, "29.99", "Consume");
            }
        }

        else if (string.Equals(args.purchasedProduct.definition.id, inapp_pack_starter, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyStarterPackSuccess();
                UIMainManager.Instance.ui_store.PackCheck();
            }

            if (isBuy) {
                Startup.Instance.ValidateReceipt(PUBLICKEY, args, "2.99", "Consume");
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, inapp_pack_knight, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyKnightPackSuccess();
                UIMainManager.Instance.ui_store.PackCheck();
            }

            if (isBuy) {
                Startup.Instance.ValidateReceipt(PUBLICKEY, args, "4.99", "Consume");
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, inapp_pack_royal, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyRoyalPackSuccess();
                UIMainManager.Instance.ui_store.PackCheck();
            }

            if (isBuy) {
                Startup.Instance.ValidateReceipt(PUBLICKEY, args, "5.99", "Consume");
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, inapp_pack_superroyal, StringComparison.Ordinal))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuySuperRoyalPackSuccess();
                UIMainManager.Instance.ui_store.PackCheck();
            }

            if (isBuy) {
                Startup.Instance.ValidateReceipt(PUBLICKEY, args, "14.99", "Consume");
            }
        }
        else
        {
            isSuccess = false;
            Debug.Log("PURCHASE FAILED");
        }

        // Released before the sound and events, matched or not.
        if (loadingBlockOff != null) loadingBlockOff();

        if (isSuccess)
        {
            AudioManager.Instance.PlaySFX("ui_inapp_buy");

            if (isBuy)
            {
                if (percentTracker != null)
                {
                    percentTracker.triggerInAppPurchase(args.purchasedProduct.definition.id);
                }
                Startup.Instance.SendEvent("_BUY" + args.purchasedProduct.definition.id);
                Startup.Instance.SendEvent("_BUY_PruchaseCount");
            }
            Debug.Log(args.purchasedProduct.definition.id + " Buy Success");
        }
        isBuy = false;
    }
}
