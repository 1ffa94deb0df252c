/*
 * Handles a single non-consumable remove-ads purchase through Unity IAP. Start initializes the
 * store once. The store's asynchronous OnInitialized callback fills the static controller and
 * extension provider, which IsInitialized checks before any purchase or restore. A completed
 * purchase reaches ProcessPurchase, which sets the no-ads flag and hides the related buttons on
 * GuiControl.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class InappController : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so the initialized store is shared by all instances and outlives scene loads. Start
    /// skips initialization when it is already set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    private static string kProductIDNonConsumable = "com.amelosinteractive.ion_removeads";

    private static string kProductNameNoAds = "com.amelosinteractive.ion_removeads";

    static System.Action<bool> th;

    void Start()
    {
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

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Registers the same product identifier for both the Apple and Google stores.
        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable, new IDs
        {
            { kProductNameNoAds, AppleAppStore.Name },
            { kProductNameNoAds, GooglePlay.Name },
        });

        // Initialization is asynchronous. Purchases only log a failure until OnInitialized has
        // run.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    public void BuyNonConsumable()
    {
        BuyProductID(kProductIDNonConsumable);
    }

    public void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);

                // The product must exist in the store catalog and be purchasable. Otherwise the
                // call only logs.
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is attempted only on iOS and macOS players. Other platforms just log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback only reports whether the restore request finished. Restored items
            // arrive through ProcessPurchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison, so only the exact remove-ads identifier grants the no-ads state.
        if (string.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Items.IsNoAds = true;
            // Relies on GuiControl.instance having been set in its Awake.
            GuiControl.instance.noAdsButton.SetActive(false);
            GuiControl.instance.restoreBtn.SetActive(false);
        }

        // Returning Complete for every product tells the store the purchase is handled and need
        // not be delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
