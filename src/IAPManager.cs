/*
 * Runs in-app purchases with Unity IAP as the store listener. Start registers one non-consumable
 * and six consumable products. The store reports back asynchronously through OnInitialized, which
 * fills the static controller and extension fields that every purchase path needs. Buy_* methods
 * funnel into BuyProductID, which opens the store purchase flow. If the store is not ready or the
 * product is unavailable, it instead tells whichever shop UI object it finds by name to hide its
 * loading display and show a failure. The outcome arrives later in ProcessPurchase or
 * OnPurchaseFailed, which update UI objects chosen by the current scene state and, on success,
 * persist the reward flags.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// 인게임 내 구매 + 구글 인앱 서비스
/// 같이 엮어서 개발한 코드
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
  
    // Singleton   #=================================================================================
    private static IAPManager instance = null;
    /// <summary>
    /// 유니티 엔진 내에서 호출하는 경우가 있으니 놔두자
    /// </summary>
    /// <returns></returns>
    public static IAPManager GetInstance()
    {
        // Awake assigns instance, so the scene search runs only when this is called before Awake
        // or after OnDestroy; an error is logged and null returned when nothing is found.
        if (!instance)
        {
            instance = FindObjectOfType(typeof(IAPManager)) as IAPManager;
            if (!instance)
                Debug.LogError("Singleton Error");
        }
        return instance;
    }
    //# =============================================================================================


    // Unity IAP objects
    private static IStoreController m_StoreController;
    /// <summary>
    /// Both store objects are static and stay null until OnInitialized; IsInitialized requires
    /// both.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider;

    // Store 표사항들
    public static string PRODUCT_DOUBLE_COIN = "android_iap_doublegem";
    public static string PRODUCT_GEM_1 = "android_iap_gem_1";
    public static string PRODUCT_GEM_2 = "android_iap_gem_2";
    public static string PRODUCT_GEM_3 = "android_iap_gem_3";
    public static string PRODUCT_GEM_4 = "android_iap_gem_4";
    public static string PRODUCT_GEM_5 = "android_iap_gem_5";
    public static string PRODUCT_GEM_6 = "android_iap_gem_6";

    private void OnDestroy()
    {
        // Resets every static, including the product ID strings, when this object is destroyed.
        m_StoreController = null;
        m_StoreExtensionProvider = null;
        PRODUCT_DOUBLE_COIN = null;
        PRODUCT_GEM_1 = null;
        PRODUCT_GEM_2 = null;
        PRODUCT_GEM_3 = null;
        PRODUCT_GEM_4 = null;
        PRODUCT_GEM_5 = null;
        PRODUCT_GEM_6 = null;
        instance = null;
    }
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Set in Awake so GetInstance normally returns without searching.
        instance = this;
    }
    
    void Start()
    {
        // Skips setup when a controller was already received; InitializePurchasing repeats the
        // check through IsInitialized.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // Uses the standard purchasing module for the platform the game runs on.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // The double-coin product is non-consumable, so the store keeps it owned; the gem products
        // are consumable and can be bought again and again.
        builder.AddProduct(PRODUCT_DOUBLE_COIN, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_GEM_1, ProductType.Consumable);
        builder.AddProduct(PRODUCT_GEM_2, ProductType.Consumable);
        builder.AddProduct(PRODUCT_GEM_3, ProductType.Consumable);
        builder.AddProduct(PRODUCT_GEM_4, ProductType.Consumable);
        builder.AddProduct(PRODUCT_GEM_5, ProductType.Consumable);
        builder.AddProduct(PRODUCT_GEM_6, ProductType.Consumable);

        // Initialization is asynchronous: the result comes back in OnInitialized or
        // OnInitializeFailed, not here.
        UnityPurchasing.Initialize(this, builder);

    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Each Buy_* wrapper passes one fixed product ID to BuyProductID, so UI buttons can call it
    /// without arguments.
    /// </summary>
    public void Buy_Gem_1()
    {
        BuyProductID(PRODUCT_GEM_1);
    }
    public void Buy_Gem_2()
    {
        BuyProductID(PRODUCT_GEM_2);
    }public void Buy_Gem_3()
    {
        BuyProductID(PRODUCT_GEM_3);
    }public void Buy_Gem_4()
    {
        BuyProductID(PRODUCT_GEM_4);
    }public void Buy_Gem_5()
    {
        BuyProductID(PRODUCT_GEM_5);
    }public void Buy_Gem_6()
    {
        BuyProductID(PRODUCT_GEM_6);
    }

    public void Buy_DoubleCoin()
    {
        BuyProductID(PRODUCT_DOUBLE_COIN);
    }


    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID gives null for an ID the store does not know, and availableToPurchase is
            // false when the store does not offer the product; both lead to the failure branch.
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                // 스토어에 연결할 구매 시트를 표시..
                // 사용자는 성공/실패의 주문을 받는다.
                m_StoreController.InitiatePurchase(product);
            }
            // 구매 불가
            else
            {
                // Failure feedback goes to the gem shop if it exists, otherwise to the no-ads
                // popup; if neither is in the scene, nothing is shown.
                GameObject obj = GameObject.Find("Shop_Gem_Manager");

                if(obj != null)
                {
                    // SendMessage with default options logs an error when the target has no method
                    // of that name.
                    obj.SendMessage("Hide_BuyLoding");
                    obj.SendMessage("Show_BuyFailed");
                }
                else
                {
                    GameObject obj2 = GameObject.Find("Popup_NoAdsShop_Object");

                    if (obj2 != null)
                    {
                        obj2.SendMessage("Hide_BuyLoding");
                        obj2.SendMessage("Show_BuyFailed");
                    }
                }
            }
        }
        // 초기화에 실패한 경우
        else
        {
            // Same UI feedback as for an unavailable product, used while the store has not
            // finished initializing or failed to.
            GameObject obj = GameObject.Find("Shop_Gem_Manager");

            if (obj != null)
            {
                obj.SendMessage("Hide_BuyLoding");
                obj.SendMessage("Show_BuyFailed");
            }
            else
            {
                GameObject obj2 = GameObject.Find("Popup_NoAdsShop_Object");

                if (obj2 != null)
                {
                    obj2.SendMessage("Hide_BuyLoding");
                    obj2.SendMessage("Show_BuyFailed");
                }
            }
        }
    }

    /// <summary>
    /// Requires a finished initialization, since m_StoreController is used without IsInitialized.
    /// It confirms any pending transaction for PRODUCT_GEM_1 only, then always tells Title_Manager
    /// to hide loading and show its failure message.
    /// </summary>
    public void RestorePurchases()
    {
        // 이 경우 1개일 때 사용가능
        Product product = m_StoreController.products.WithID(PRODUCT_GEM_1);
        if (product != null)
        {
            m_StoreController.ConfirmPendingPurchase(product);
        }

        GameObject obj = GameObject.Find("Title_Manager");
        if (obj != null)
        {
            obj.SendMessage("Hide_BuyLoding");
            obj.SendMessage("Show_BuyFailed");
        }
    }


    // 유니티 프레임 워크가 성공적으로 초기화 되었음을 표시
    /// <summary>
    /// 성공
    /// </summary>
    /// <param name="controller"></param>
    /// <param name="extensions"></param>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Storing both objects here makes IsInitialized true, which BuyProductID needs before it
        // can start a purchase.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    // 초기화에 실패하면 UnityIAP은 InitializeFailed(InitializationFailureReason) 메소드를 통해 알림
    /// <summary>
    /// 실패
    /// </summary>
    /// <param name="error"></param>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    /// <summary>
    /// 결제 성공시 호출됨
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Picks which UI to update from the current scene: the gem shop in eShop_Gem, otherwise
        // the in-game result screen, with Title_Manager as the fallback when that object is
        // missing.
        COMMON.eSceneType scenetype = AndroidButton_Manager.GetInstance().GetSceneState();

        GameObject obj = null;

        if (scenetype == COMMON.eSceneType.eShop_Gem)
        {
            obj = GameObject.Find("Shop_Gem_Manager");
        }
        else
        {
            obj = GameObject.Find("InGame_Result");
            
        }

        if (obj != null)
        {
            obj.SendMessage("Hide_BuyLoding");
        }
        else
        {
            obj = GameObject.Find("Title_Manager");
            if (obj != null)
                obj.SendMessage("Hide_BuyLoding");
        }

        // Ordinal comparison matches the product ID exactly, case included.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GEM_1, StringComparison.Ordinal))
        {
            // 보상 지급
            // 광고 제거에 관련된 부분
            GameObject obj1 = GameObject.Find("Shop_Gem_Manager");
            if (obj1 != null)
            {
                // Only the shop object is told which pack completed; if it is not in the scene, no
                // pack-specific message is sent.
                obj1.SendMessage("Shop_Buy_Gem_1_Complete");
            }

            // Every gem pack also turns on the no-banner flag, saves it as NoBannerAds and then
            // calls ShowBannerAd right after the flag changes.
            COMMON.Common.Shared.m_isNoBannerAds = true;
            DataManager.Shard.Save_Data("NoBannerAds", "True");
            AdsManager.GetInstance().ShowBannerAd();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GEM_2, StringComparison.Ordinal))
        {
            GameObject obj1 = GameObject.Find("Shop_Gem_Manager");
            if (obj1 != null)
            {
                obj1.SendMessage("Shop_Buy_Gem_2_Complete");
            }

            COMMON.Common.Shared.m_isNoBannerAds = true;
            DataManager.Shard.Save_Data("NoBannerAds", "True");

            AdsManager.GetInstance().ShowBannerAd();
            // 광고 제거에 관련된 부분
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GEM_3, StringComparison.Ordinal))
        {
            GameObject obj1 = GameObject.Find("Shop_Gem_Manager");
            if (obj1 != null)
            {
                obj1.SendMessage("Shop_Buy_Gem_3_Complete");
            }

            COMMON.Common.Shared.m_isNoBannerAds = true;
            DataManager.Shard.Save_Data("NoBannerAds", "True");
            AdsManager.GetInstance().ShowBannerAd();
            // 광고 제거에 관련된 부분
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GEM_4, StringComparison.Ordinal))
        {
            GameObject obj1 = GameObject.Find("Shop_Gem_Manager");
            if (obj1 != null)
            {
                obj1.SendMessage("Shop_Buy_Gem_4_Complete");
            }

            COMMON.Common.Shared.m_isNoBannerAds = true;
            DataManager.Shard.Save_Data("NoBannerAds", "True");
            AdsManager.GetInstance().ShowBannerAd();
            // 광고 제거에 관련된 부분
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GEM_5, StringComparison.Ordinal))
        {
            GameObject obj1 = GameObject.Find("Shop_Gem_Manager");
            if (obj1 != null)
            {
                obj1.SendMessage("Shop_Buy_Gem_5_Complete");
            }

            COMMON.Common.Shared.m_isNoBannerAds = true;
            DataManager.Shard.Save_Data("NoBannerAds", "True");
            AdsManager.GetInstance().ShowBannerAd();
            // 광고 제거에 관련된 부분
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GEM_6, StringComparison.Ordinal))
        {
            GameObject obj1 = GameObject.Find("Shop_Gem_Manager");
            if (obj1 != null)
            {
                obj1.SendMessage("Shop_Buy_Gem_6_Complete");
            }

            COMMON.Common.Shared.m_isNoBannerAds = true;
            DataManager.Shard.Save_Data("NoBannerAds", "True");
            AdsManager.GetInstance().ShowBannerAd();
            // 광고 제거에 관련된 부분
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_DOUBLE_COIN, StringComparison.Ordinal))
        {
            
            // Looks up the scene target again for the double-coin product, separately from the
            // lookup at the top.
            COMMON.eSceneType scenetype1 = AndroidButton_Manager.GetInstance().GetSceneState();

            GameObject obj1 = null;

            if (scenetype1 == COMMON.eSceneType.eShop_Gem)
            {
                obj1 = GameObject.Find("Shop_Gem_Manager");
            }
            else
            {
                obj1 = GameObject.Find("InGame_Result");
            }

            // When a UI handler exists it receives the completion message; otherwise this method
            // saves DoubleCoin and sets the flag itself, so the purchase is still recorded with no
            // UI present.
            if (obj1 != null)
            {
                obj1.SendMessage("Shop_Buy_DoubleCoin_Complete");
            }
            else
            {
                DataManager.Shard.Save_Data("DoubleCoin", "true");
                COMMON.Common.Shared.m_isDoublCoin = true;
            }

            COMMON.Common.Shared.m_isNoBannerAds = true;
            DataManager.Shard.Save_Data("NoBannerAds", "True");
            AdsManager.GetInstance().ShowBannerAd();
            // 광고 제거에 관련된 부분
        }
        else
        {
        }
        // Complete tells Unity IAP the purchase is fully processed, so it is not delivered again;
        // unknown product IDs reach the empty else branch and are completed too.
        return PurchaseProcessingResult.Complete;
    }

    // 구매 실패시전달된다..
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Same scene-based target choice as ProcessPurchase, but without the Title_Manager
        // fallback.
        COMMON.eSceneType scenetype = AndroidButton_Manager.GetInstance().GetSceneState();

        GameObject obj = null;

        if (scenetype == COMMON.eSceneType.eShop_Gem)
        {
            obj = GameObject.Find("Shop_Gem_Manager");
        }
        else
        {
            obj = GameObject.Find("InGame_Result");
        }

        if (obj != null)
        {
            obj.SendMessage("Hide_BuyLoding");
            obj.SendMessage("Show_BuyFailed");
        }
        else
        {

        }

        // Confirms the product even after a failure; this also needs an initialized
        // m_StoreController.
        m_StoreController.ConfirmPendingPurchase(product);
    }
}
