using System;
using UnityEngine;
using UnityEngine.Purchasing;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
    //設定購買道具位置
    static string forestvip = "forestvip";
    static string forest30 = "forest30";
    static string forest120 = "forest120";
    static string forest300 = "forest300";


    public GameObject Buy_Obj;

    /// <summary>
    /// These references are static, so a Purchaser created later in another scene sees the existing
    /// connection and Start skips initializing again.
    /// </summary>
    static IStoreController m_StoreController;          // The Unity Purchasing system.

    static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    
    public _100_GameIAP Thanks_Obj; //GameIAP下面的感謝的物件
    
    void Awake()
    {
    } 

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Product ids must match the ids configured in each store exactly, because every lookup below
    /// compares them ordinally.
    /// </summary>
    public void InitializePurchasing() 
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }
        
        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //商品 :正現在叫熊森go!
        builder.AddProduct(forestvip, ProductType.NonConsumable);

        //商品 :食物包
        builder.AddProduct(forest30, ProductType.NonConsumable);

        //商品 :零食包
        builder.AddProduct(forest120, ProductType.NonConsumable);

        //商品 :乾爹禮物包
        builder.AddProduct(forest300, ProductType.NonConsumable);

        // Initialization is asynchronous: the store references stay null until OnInitialized runs,
        // and stay null for good if OnInitializeFailed runs instead.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyNonConsumable(string Password)
    {
        BuyProductID(Password);
    }

    /// <summary>
    /// Grants a product's reward locally under the same rules as ProcessPurchase, so keep the two
    /// in step when changing rewards.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (String.Equals(productId, forestvip, StringComparison.Ordinal)) //如果他等於我定義的forestvip
        {
            // Each product is granted once: the flag starts at 0 and is set to 999, so a repeated
            // call or a restored purchase grants nothing more.
            if (PlayerPrefs.GetInt("VIP") == 0)
            {
                Debug.Log(string.Format("感謝你購買移除廣告!"));

                PlayerPrefs.SetInt("VIP", 999);

                Thanks_Obj.BuySuccess(1);

                // Deactivating and reactivating runs OnDisable and OnEnable on the object's
                // scripts, which lets the shop panel refresh for the new flags.
                Buy_Obj.gameObject.SetActive(false);
                Buy_Obj.gameObject.SetActive(true);
            }
        }
        else if (String.Equals(productId, forest30, StringComparison.Ordinal)) //如果他等於我定義的forest30(食物包)
        {
            if (PlayerPrefs.GetInt("Donate_30") == 0)
            {
                Debug.Log(string.Format("感謝購買支持禮包!"));

                PlayerPrefs.SetInt("Donate_30", 999);

                // Prop_2 rewards add up across packs: 3, 15 and 40, so buying all three from 0
                // gives 58.
                PlayerPrefs.SetInt("Prop_2", PlayerPrefs.GetInt("Prop_2") +3);

                Thanks_Obj.BuySuccess(2);

                Buy_Obj.gameObject.SetActive(false);
                Buy_Obj.gameObject.SetActive(true);
            }
        }
        else if (String.Equals(productId, forest120, StringComparison.Ordinal)) //如果他等於我定義的forest120(零食包)
        {
            if (PlayerPrefs.GetInt("Donate_120") == 0)
            {
                Debug.Log(string.Format("感謝購買贊助禮包!"));

                PlayerPrefs.SetInt("Donate_120", 999);

                PlayerPrefs.SetInt("Prop_2", PlayerPrefs.GetInt("Prop_2") + 15);

                Thanks_Obj.BuySuccess(3);

                Buy_Obj.gameObject.SetActive(false);
                Buy_Obj.gameObject.SetActive(true);
            }
        }
        else if (String.Equals(productId, forest300, StringComparison.Ordinal)) //如果他等於我定義的forest300(乾爹禮物包)
        {
            if (PlayerPrefs.GetInt("Donate_300") == 0)
            {
                Debug.Log(string.Format("感謝購買乾爹禮包!"));

                PlayerPrefs.SetInt("Donate_300", 999);

                PlayerPrefs.SetInt("Prop_2", PlayerPrefs.GetInt("Prop_2") + 40);

                Thanks_Obj.BuySuccess(4);

                Buy_Obj.gameObject.SetActive(false);
                Buy_Obj.gameObject.SetActive(true);
            }
        }
        else
        {
            Debug.Log(string.Format("發生錯誤，無法辨識商品!"));
        }
    }

    // 初始化成功的回呼函數
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("初始化成功");

        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// On failure the references stay null, so IsInitialized stays false and RestorePurchases
    /// returns early.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    { 

        Debug.Log(string.Format("初始化失敗，初始化失敗原因為:" + error));
    }

    /// <summary>
    /// Restored Apple purchases also arrive here, and the 0-flag checks stop them from adding
    /// Prop_2 a second time.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A non-consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, forestvip, StringComparison.Ordinal)) //如果他等於我定義的forestvip
        {
            if (PlayerPrefs.GetInt("VIP") == 0)
            {
                Debug.Log(string.Format("感謝你購買移除廣告!"));

                // Rewards are written before returning Complete, because after Complete the store
                // does not deliver this purchase again.
                PlayerPrefs.SetInt("VIP", 999);
                
                Thanks_Obj.BuySuccess(1);

                Buy_Obj.gameObject.SetActive(false);
                Buy_Obj.gameObject.SetActive(true);
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, forest30, StringComparison.Ordinal)) //如果他等於我定義的forest30(食物包)
        {
            if (PlayerPrefs.GetInt("Donate_30") == 0)
            {
                Debug.Log(string.Format("感謝購買支持禮包!"));

                PlayerPrefs.SetInt("Donate_30", 999);

                PlayerPrefs.SetInt("Prop_2", PlayerPrefs.GetInt("Prop_2") + 3);

                Thanks_Obj.BuySuccess(2);

                Buy_Obj.gameObject.SetActive(false);
                Buy_Obj.gameObject.SetActive(true);
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, forest120, StringComparison.Ordinal)) //如果他等於我定義的forest120(零食包)
        {
            if (PlayerPrefs.GetInt("Donate_120") == 0)
            {
                Debug.Log(string.Format("感謝購買贊助禮包!"));

                PlayerPrefs.SetInt("Donate_120", 999);

                PlayerPrefs.SetInt("Prop_2", PlayerPrefs.GetInt("Prop_2") + 15);

                Thanks_Obj.BuySuccess(3);

                Buy_Obj.gameObject.SetActive(false);
                Buy_Obj.gameObject.SetActive(true);
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, forest300, StringComparison.Ordinal)) //如果他等於我定義的forest300(乾爹禮物包)
        {
            if (PlayerPrefs.GetInt("Donate_300") == 0)
            {
                Debug.Log(string.Format("感謝購買乾爹禮包!"));

                PlayerPrefs.SetInt("Donate_300", 999);

                PlayerPrefs.SetInt("Prop_2", PlayerPrefs.GetInt("Prop_2") + 40);

                Thanks_Obj.BuySuccess(4);

                Buy_Obj.gameObject.SetActive(false);
                Buy_Obj.gameObject.SetActive(true);
            }
        }
        else
        {
            // Unknown ids fall through to Complete as well, so they are acknowledged and not
            // redelivered.
            Debug.Log(string.Format("發生錯誤，無法辨識商品!"));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, 
        // and when that save is delayed.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("購買失敗: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            // Restore needs the extension provider, which exists only after OnInitialized.
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
}
