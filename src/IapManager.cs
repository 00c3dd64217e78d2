/*
 * Sets up Unity IAP for Google Play with one product per inspector-assigned ID and turns completed
 * purchases into in-game rewards. Purchases started from the Buy methods go through Adunion4Unity,
 * whose callback lands in handlePurchaseSuccess. Purchases delivered by Unity IAP arrive in
 * ProcessPurchase, which either grants at once or, when checkReceipt is set, first posts the
 * Google purchase token to a validation server. handlePurchaseSuccess matches the product ID,
 * applies or saves the reward, and lowers the loading block that the buy and restore paths raise.
 * One instance survives scene loads, and the store handles are static.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using Boomlagoon.JSON;
using UnityEngine.Purchasing;
using Percent.Event;
using AdUnion;

public class IapManager : MonoBehaviour,IStoreListener{
    
    /// <summary>
    /// Callbacks the UI assigns to show and hide a blocking overlay; every call site checks them
    /// for null first.
    /// </summary>
    public Action loadingBlockOn;
    public Action loadingBlockOff;

    /// <summary>
    /// Chooses between server receipt validation and direct granting in ProcessPurchase.
    /// </summary>
    private bool checkReceipt = false;
    private PercentTracker percentTracker;

    string receiptUrl = "https://api.selnolix.example/v3/receipt/validation";
    string receiptDevUrl = "https://adev.selnolix.example/v3/receipt/validation";

    /// <summary>
    /// Set when a purchase starts from BuyProductID and cleared at the end of each
    /// handlePurchaseSuccess; only while it is set is the purchase reported to percentTracker.
    /// </summary>
    bool isBuy = false;

    /// <summary>
    /// Filled from Percent.Config and the UUID loader just before a validation request; uuid keeps
    /// its default when no UUID exists.
    /// </summary>
    string gameID = string.Empty;
    string uuid = "0000";

    /// <summary>
    /// Product IDs set in the inspector; each is registered as both the store product ID and its
    /// Google Play ID.
    /// </summary>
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

    /// <summary>
    /// Static, so the handles from OnInitialized stay on the class even when duplicate managers are
    /// destroyed; they are cleared on quit.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    private static IapManager sInstance = null;
    public static IapManager Instance
    {
        get
        {
            return sInstance;
        }
        private set
        {

        }
    }

    /// <summary>
    /// Keeps the first instance across scene loads and destroys later copies; only the kept
    /// instance looks up its PercentTracker.
    /// </summary>
    private void Awake()
    {
        if( sInstance == null)
        {
            percentTracker = GetComponent<PercentTracker>();
            sInstance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    private void Start()
    {
        // Skips registering products again when an earlier instance already initialized the store.
        if(m_StoreController == null)
        { 
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized()) { Debug.Log("init return"); return; }

        //1. Create builder
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        
        //2-1. Add NoADS
        builder.AddProduct(inapp_no_ads, ProductType.NonConsumable, new IDs()
        {
            {inapp_no_ads, GooglePlay.Name}
        });
        //2-2. Add DoubleCoin
        builder.AddProduct(inapp_coin_double, ProductType.NonConsumable, new IDs()
        {
            {inapp_coin_double, GooglePlay.Name}
        });
        //2-3. Add Gem S
        builder.AddProduct(inapp_diamond_small, ProductType.Consumable, new IDs()
        {
            {inapp_diamond_small, GooglePlay.Name}
        });
        //2-4. Add Gem M
        builder.AddProduct(inapp_diamond_middle, ProductType.Consumable, new IDs()
        {
            {inapp_diamond_middle, GooglePlay.Name}
        });
        //2-5. Add Gem L
        builder.AddProduct(inapp_diamond_large, ProductType.Consumable, new IDs()
        {
            {inapp_diamond_large, GooglePlay.Name}
        });
        //2-6. Add Pack Starter
        builder.AddProduct(inapp_pack_starter, ProductType.Consumable, new IDs()
        {
            {inapp_pack_starter, GooglePlay.Name}
        });
        //2-7. Add Pack Knight
        builder.AddProduct(inapp_pack_knight, ProductType.Consumable, new IDs()
        {
            {inapp_pack_knight, GooglePlay.Name}
        });
        //2-8. Add Pack Royal
        builder.AddProduct(inapp_pack_royal, ProductType.Consumable, new IDs()
        {
            {inapp_pack_royal, GooglePlay.Name}
        });
        //2-11. Add Super Pack Royal
        builder.AddProduct(inapp_pack_superroyal, ProductType.Consumable, new IDs()
        {
            {inapp_pack_superroyal, GooglePlay.Name}
        });
        //2-7. Add Gem Large2
        builder.AddProduct(inapp_diamond_large2, ProductType.Consumable, new IDs()
        {
            {inapp_diamond_large2, GooglePlay.Name}
        });
        //2-8. Add Gem Large3
        builder.AddProduct(inapp_diamond_large3, ProductType.Consumable, new IDs()
        {
            {inapp_diamond_large3, GooglePlay.Name}
        });
        // Passes the Google Play license public key to the store configuration before
        // initialization.
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");

        // Initialization is asynchronous: the result arrives later in OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        Debug.Log("m_StoreExtensionProvider : " + (m_StoreController != null));
        Debug.Log("m_StoreExtensionProvider : " + (m_StoreExtensionProvider != null));

        // Ready only when both handles delivered by OnInitialized are present.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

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
    /// Raises the loading block, sends the payment through Adunion4Unity and registers
    /// handlePurchaseSuccess as the result callback, which lowers the block again; the ID passed
    /// here is the same string handlePurchaseSuccess later matches.
    /// </summary>
    private void BuyProductID(string productId)
    {
        isBuy = true;
        if (loadingBlockOn != null) loadingBlockOn();
        Adunion4Unity.Instance.Pay(productId);
        AdPayCallback.Instance.SetCallback(handlePurchaseSuccess);
    }

    public void MakeAndroidRestore()
    {
        // Shows the loading block for one second, then clears Unity IAP's transaction log; an
        // exception from the clear is logged and swallowed.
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

    public void RestorePurchases()
    {
    }
    public void RestoreCheck()
    {
        if (loadingBlockOn != null) loadingBlockOn();
        StartCoroutine(RestoreCheckDirection());
    }

    IEnumerator RestoreCheckDirection()
    {
        // The block is lowered after one second of scaled time, whatever happens to any restore.
        yield return new WaitForSeconds(1.0f);
        if (loadingBlockOff != null) loadingBlockOff();
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Stores the handles that IsInitialized checks; Start on a later instance then skips
        // initialization.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Lowers the block so a failed initialization does not leave the UI blocked.
        if (loadingBlockOff != null) loadingBlockOff();
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Returns Complete at once even while validation still runs in the coroutine, so Unity IAP
    /// closes the transaction before the server answers; the reward then depends only on the
    /// coroutine.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if(checkReceipt)
        {
            StartCoroutine(sendPostReceipt(args));
        }
        else
        {
            handlePurchaseSuccess(args.purchasedProduct.definition.id);
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed");
        if (loadingBlockOff != null) loadingBlockOff();
    }

    private void OnApplicationQuit()
    {
        // Clearing the static handles means a new instance's Start will initialize the store
        // again.
        m_StoreController = null;
        m_StoreExtensionProvider = null;
    }

    /// <summary>
    /// Posts os, game ID, UUID and the token payload as a form, and grants the product unless the
    /// server answers exactly false.
    /// </summary>
    private IEnumerator sendPostReceipt(PurchaseEventArgs args)
    {
        Debug.Log("Start receipt validation");

        string os = "android";
        string payload = buildAndroidPayload(args);
        Debug.Log("receipt payload length : "+ payload.Length);

        gameID = Percent.Config.GAME_ID.ToString();
        if (Percent.UUIDLoader.hasUUID())
        {
            uuid = Percent.UUIDLoader.tryGetUUID();
        }

        WWWForm form = new WWWForm();
        form.AddField("os", os);
        form.AddField("gameId", gameID);
        form.AddField("uuid", uuid);
        form.AddField("payload", payload);

        string url = receiptUrl;
        Debug.Log("url : " + url);


        // Debug builds send the same form to the dev endpoint instead.
        if (Debug.isDebugBuild)
        {
            url = receiptDevUrl;
        }


        WWW www = new WWW(url, form);

        // The timeout adds Time.deltaTime each frame, so it is ten seconds of scaled game time; on
        // timeout the product is granted without validation.
        float loadingTime = 0;
        while (!www.isDone)
        {
            if (loadingTime > 10.0f) // time out
            {
                Debug.Log("Receipt request time expired");
                handlePurchaseSuccess(args.purchasedProduct.definition.id);// verification failure payment success
                www.Dispose();
                yield break;
            }
            else
            {
                loadingTime += Time.deltaTime;
                yield return null;
            }
        }


        yield return www;
            

        // Only the exact text false withholds the reward; true, an empty body or any other text
        // grants it.
        if (www.text.Equals("false"))
        {
            www.Dispose();
            if (loadingBlockOff != null) loadingBlockOff();
        }
        else
        {
            if (www.text.Equals("true"))
            {
                Debug.Log("Receipt validation SUCCESS. It's valid receipt.");
            }
            else
            {
                Debug.Log("Receipt validation No Response.");
            }

            handlePurchaseSuccess(args.purchasedProduct.definition.id);
            www.Dispose();
        }

    }


    /// <summary>
    /// Builds {"packageName":...,"productId":...,"token":...} from the app identifier, the product
    /// ID and the purchaseToken found in the Google receipt.
    /// </summary>
    private string buildAndroidPayload(PurchaseEventArgs args)
    {
        StringBuilder sb = new StringBuilder();

        sb.Append("{\"packageName\":\"");
        sb.Append(Application.identifier);
        sb.Append("\",\"productId\":\"");
        sb.Append(args.purchasedProduct.definition.id);
        sb.Append("\",\"token\":\"");
        string rp = args.purchasedProduct.receipt;
        JSONObject json = JSONObject.Parse(rp);
        string pl = json.GetString("Payload");
        // The receipt's Payload carries the Google purchase data as an escaped JSON string;
        // removing every backslash unescapes it so the inner object can be cut out by position.
        pl = pl.Replace("\\", string.Empty);

        int dataNum = 7;
        int signNum = 3;
        // Skips the four letters of json plus the three characters after them, so json":"{...
        // leaves {...; the next cut drops everything from three characters before signature, the
        // "," that closes the inner object.
        pl = pl.Substring(pl.IndexOf("json") + dataNum);
        pl = pl.Remove(pl.IndexOf("signature")-signNum);

        JSONObject dataJson = JSONObject.Parse(pl);
        // Only purchaseToken is taken from the inner purchase data.
        string purchaseToken = dataJson.GetString("purchaseToken");
        sb.Append(purchaseToken);
        sb.Append("\"}");

        return sb.ToString();
    }

    /// <summary>
    /// Matches payStr case-insensitively against the configured IDs. No-ads and double-coin are
    /// saved into PlayerInfo. Diamonds and packs are handed to the store UI, so they apply only
    /// while UIMainManager exists.
    /// </summary>
    private void handlePurchaseSuccess(string payStr)
    {
        Debug.Log("+++ PayId=="+payStr);

        bool successCheck = true;

        if(string.Equals(payStr, inapp_no_ads, StringComparison.OrdinalIgnoreCase))
        {
            PlayerInfo.Instance.myData.isRemoveADS = true;
            PlayerInfo.Instance.SaveData();

            if(UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.NoAdsCheck();
            }
        }
        else if (string.Equals(payStr, inapp_coin_double, StringComparison.OrdinalIgnoreCase))
        {
            PlayerInfo.Instance.myData.isDoubleCoin = true;
            PlayerInfo.Instance.SaveData();

            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.DoubleCoinCheck();
            }

        }
        else if (string.Equals(payStr, inapp_diamond_small, StringComparison.OrdinalIgnoreCase))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyDiamondSmallSuccess();
            }
        }
        else if (string.Equals(payStr, inapp_diamond_middle, StringComparison.OrdinalIgnoreCase))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyDiamondMiddleSuccess();
            }
        }
        else if (string.Equals(payStr, inapp_diamond_large, StringComparison.OrdinalIgnoreCase))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyDiamondLargeSuccess();
            }
        }
        else if (string.Equals(payStr, inapp_diamond_large2, StringComparison.OrdinalIgnoreCase))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyDiamondLargeSuccess2();
            }
        }
        else if (string.Equals(payStr, inapp_diamond_large3, StringComparison.OrdinalIgnoreCase))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyDiamondLargeSuccess3();
            }
        }
        else if (string.Equals(payStr, inapp_pack_starter, StringComparison.OrdinalIgnoreCase))
        {
            if (UIMainManager.Instance != null)
            {
                // Packs also run PackCheck after their reward.
                UIMainManager.Instance.ui_store.BuyStarterPackSuccess();
                UIMainManager.Instance.ui_store.PackCheck();
            }
        }
        else if (string.Equals(payStr, inapp_pack_knight, StringComparison.OrdinalIgnoreCase))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyKnightPackSuccess();
                UIMainManager.Instance.ui_store.PackCheck();
            }

        }
        else if (string.Equals(payStr, inapp_pack_royal, StringComparison.OrdinalIgnoreCase))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuyRoyalPackSuccess();
                UIMainManager.Instance.ui_store.PackCheck();
            }
        }
        else if (string.Equals(payStr, inapp_pack_superroyal, StringComparison.OrdinalIgnoreCase))
        {
            if (UIMainManager.Instance != null)
            {
                UIMainManager.Instance.ui_store.BuySuperRoyalPackSuccess();
                UIMainManager.Instance.ui_store.PackCheck();
            }
        }

        else
        {
            // An unknown ID grants nothing and skips sound and tracking, but the block is still
            // lowered below.
            successCheck = false;
            Debug.Log("PURCHASE FAILED");
        }

        if (loadingBlockOff != null) loadingBlockOff();

        if (successCheck == true)
        {
            AudioManager.Instance.PlaySFX("ui_inapp_buy");
            //Percent Log
            if(isBuy && percentTracker!= null)
            {
                percentTracker.triggerInAppPurchase(payStr);
            }

            Debug.Log(payStr + " Buy Success");
        }
        // Reset after every call, whether or not the ID matched.
        isBuy = false;
    }

    void RestorePurchasesCheck(bool result)
    {
        Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
        if (result)
        {
            AudioManager.Instance.PlaySFX("ui_inapp_buy");
            Debug.Log("****************\t\t\tRestore Successsss\t\t\t****************");
            if (loadingBlockOff != null) loadingBlockOff();

        }
        else
        {
            Debug.Log("****************\t\t\tRestore Failedddddd\t\t\t****************");
            if (loadingBlockOff != null) loadingBlockOff();
        }
    }
}
