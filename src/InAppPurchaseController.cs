/*
 * Connects the game to the Unity In-App Purchasing service and turns completed store purchases
 * into in-game rewards. Start initializes the service once with every product ID and a receipt
 * validator. The public Buy methods send a product ID through BuyProductID, and the store answers
 * later through ProcessPurchase or OnPurchaseFailed. OnInitialized stores the controller
 * references that IsInitialized checks and replaces the default price strings with the store's
 * localized prices. ProcessPurchase checks the receipt and then grants currency, planes, combos,
 * VIP or ad removal through other game singletons, and shows a confirmation.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Purchasing.Security;
using com.miralio.sdkminigame;

/// <summary>
/// Implements IStoreListener, so UnityPurchasing.Initialize can take this object and call back into
/// OnInitialized, OnInitializeFailed, ProcessPurchase and OnPurchaseFailed on it.
/// </summary>
public class InAppPurchaseController : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set in Start, not Awake, so scripts that read it before this object's Start has run see
    /// null.
    /// </summary>
    public static InAppPurchaseController instance;

    /// <summary>
    /// Null until OnInitialized assigns it. IsInitialized also requires m_StoreExtensionProvider,
    /// which is assigned at the same point.
    /// </summary>
    IStoreController m_StoreController; // The Unity Purchasing system.

    IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Store product IDs. Each one appears in four places that must agree: InitializePurchasing
    /// registers it, a Buy method requests it, a literal case in OnInitialized reads its price, and
    /// ProcessPurchase grants it by exact ordinal comparison.
    /// </summary>
    private static string SKU_REMOVE_ADS = "com.zenvirio.galaxy.remove_ads";

    private static string SKU_CRYSTAL1 = "com.zenvirio.galaxy.crystal1";

    private static string SKU_CRYSTAL2 = "com.zenvirio.galaxy.crystal2";

    private static string SKU_CRYSTAL3 = "com.zenvirio.galaxy.crystal3";

    private static string SKU_ENERGY1 = "com.zenvirio.galaxy.energy1";

    private static string SKU_ENERGY2 = "com.zenvirio.galaxy.energy2";

    private static string SKU_ENERGY3 = "com.zenvirio.galaxy.energy3";

    private static string SKU_PLANE1 = "com.zenvirio.galaxy.plane1";

    private static string SKU_GOLD_CHEAP1 = "com.zenvirio.galaxy.gold1";

    private static string SKU_GOLD_CHEAP2 = "com.zenvirio.galaxy.gold2";

    private static string SKU_GOLD_CHEAP3 = "com.zenvirio.galaxy.gold3";

    /// <summary>
    /// The three cheap crystal SKUs use the crystal5 to crystal7 IDs and the cheap energy SKU uses
    /// energy4, so their names and their ID numbers do not line up one to one.
    /// </summary>
    private static string SKU_CRYSTAL_CHEAP1 = "com.zenvirio.galaxy.crystal5";

    private static string SKU_CRYSTAL_CHEAP2 = "com.zenvirio.galaxy.crystal6";

    private static string SKU_CRYSTAL_CHEAP3 = "com.zenvirio.galaxy.crystal7";

    private static string SKU_ENERGY_CHEAP = "com.zenvirio.galaxy.energy4";

    private static string SKU_COMBO1 = "com.zenvirio.galaxy.combo1";

    private static string SKU_COMBO2 = "com.zenvirio.galaxy.combo2";

    private static string SKU_COMBO3 = "com.zenvirio.galaxy.combo3";

    private static string SKU_COMBO4 = "com.zenvirio.galaxy.combo4";

    private static string SKU_COMBO5 = "com.zenvirio.galaxy.combo5";

    private static string SKU_COMBO6 = "com.zenvirio.galaxy.combo6";

    private static string SKU_VIP = "com.zenvirio.galaxy.vip";

    private static string SKU_PLANE_PHOENIX = "com.zenvirio.galaxy.phoenix";

    private static string SKU_PLANE_DARKBUSTER = "com.zenvirio.galaxy.darkbuster";

    /// <summary>
    /// Built in InitializePurchasing before UnityPurchasing.Initialize is called, so it already
    /// exists when any ProcessPurchase callback arrives.
    /// </summary>
    private CrossPlatformValidator validator;

    /// <summary>
    /// These price labels hold fallback text for display. OnInitialized overwrites each one with
    /// the store's localized price only if the store returns that product, so a product missing
    /// from the store keeps its default here.
    /// </summary>
    public string textEnergy1 = "0.99 USD";

    public string textEnergy2 = "1.99 USD";

    public string textEnergy3 = "3.99 USD";

    public string textCrystal1 = "0.99 USD";

    public string textCrystal2 = "2.99 USD";

    public string textCrystal3 = "5.99 USD";

    public string textGoldCheap1 = "0.99 USD";

    public string textGoldCheap2 = "1.99 USD";

    public string textGoldCheap3 = "2.99 USD";

    public string textCrystalCheap1 = "0.99 USD";

    public string textCrystalCheap2 = "1.99 USD";

    public string textCrystalCheap3 = "2.99 USD";

    public string textEnergyCheap = "0.99 USD";

    public string textCombo1 = "0.99 USD";

    public string textCombo2 = "1.99 USD";

    public string textCombo3 = "2.99 USD";

    public string textCombo4 = "0.99 USD";

    public string textCombo5 = "9.99 USD";

    public string textCombo6 = "2.99 USD";

    public string textVip = "2.99 USD";

    public string textRemoveAds = "0.99 USD";

    /// <summary>
    /// Holds the price of SKU_PLANE1, the product that ProcessPurchase grants as the ThunderStorm
    /// pack.
    /// </summary>
    public string textThunder = "2.99 USD";

    public string textPhoenixPlane = "9.99 USD";

    public string textDarkBusterPlane = "9.99 USD";

    /// <summary>
    /// DontDestroyOnLoad keeps this object and its store connection across scene loads. The null
    /// check means the service is only set up again if OnInitialized has not yet stored a
    /// controller.
    /// </summary>
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        instance = this;
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Each public Buy method only forwards its SKU to BuyProductID. If initialization has not
    /// finished, a call just writes a log message and buys nothing.
    /// </summary>
    public void BuyRemoveAds()
    {
        BuyProductID(SKU_REMOVE_ADS);
    }

    public void BuyCrystal1()
    {
        BuyProductID(SKU_CRYSTAL1);
    }

    public void BuyCrystal2()
    {
        BuyProductID(SKU_CRYSTAL2);
    }

    public void BuyCrystal3()
    {
        BuyProductID(SKU_CRYSTAL3);
    }

    public void BuyEnergy1()
    {
        BuyProductID(SKU_ENERGY1);
    }

    public void BuyEnergy2()
    {
        BuyProductID(SKU_ENERGY2);
    }

    public void BuyEnergy3()
    {
        BuyProductID(SKU_ENERGY3);
    }

    /// <summary>
    /// This buys SKU_PLANE1. ProcessPurchase grants it by setting the lock value of plane index 5
    /// to 1.
    /// </summary>
    public void BuyPlane()
    {
        BuyProductID(SKU_PLANE1);
    }

    public void BuyGoldCheap1()
    {
        BuyProductID(SKU_GOLD_CHEAP1);
    }

    public void BuyGoldCheap2()
    {
        BuyProductID(SKU_GOLD_CHEAP2);
    }

    public void BuyGoldCheap3()
    {
        BuyProductID(SKU_GOLD_CHEAP3);
    }

    public void BuyCrystalCheap1()
    {
        BuyProductID(SKU_CRYSTAL_CHEAP1);
    }

    public void BuyCrystalCheap2()
    {
        BuyProductID(SKU_CRYSTAL_CHEAP2);
    }

    public void BuyCrystalCheap3()
    {
        BuyProductID(SKU_CRYSTAL_CHEAP3);
    }

    public void BuyEnergyCheap()
    {
        BuyProductID(SKU_ENERGY_CHEAP);
    }

    public void BuyCombo1()
    {
        BuyProductID(SKU_COMBO1);
    }

    public void BuyCombo2()
    {
        BuyProductID(SKU_COMBO2);
    }

    public void BuyCombo3()
    {
        BuyProductID(SKU_COMBO3);
    }

    public void BuyCombo4()
    {
        BuyProductID(SKU_COMBO4);
    }

    public void BuyCombo5()
    {
        BuyProductID(SKU_COMBO5);
    }

    public void BuyCombo6()
    {
        BuyProductID(SKU_COMBO6);
    }

    public void BuyVip()
    {
        BuyProductID(SKU_VIP);
    }

    /// <summary>
    /// This and BuyDarkBusterPlane grant whichever plane Constants.currentPlane points to when the
    /// purchase is processed, not a fixed plane index.
    /// </summary>
    public void BuyPhoenixPlane()
    {
        BuyProductID(SKU_PLANE_PHOENIX);
    }

    public void BuyDarkBusterPlane()
    {
        BuyProductID(SKU_PLANE_DARKBUSTER);
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            // Returning here means no restore is attempted and the caller gets no signal. Any
            // items restored later arrive only through ProcessPurchase.
            return;
        }

        // If we are running on an Apple device ...
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");
            // The Apple extension is only requested inside this platform check. On other platforms
            // the store replays owned non-consumables without a restore call.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Restored transactions are delivered to ProcessPurchase. That method runs the same
            // grant branch again, so restoring remove_ads, for example, sets the ad flags and
            // shows the success popup again.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// Every Buy method funnels into this method. Returning does not mean the purchase finished:
    /// the result comes later through ProcessPurchase or OnPurchaseFailed, and when the product is
    /// missing or initialization has not finished, only a log line is written.
    /// </summary>
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                // WithID can return null for an ID the store did not load, so the null check on
                // the line above must stay ahead of any product.definition access.
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// The product types chosen here matter. NonConsumable items (remove ads, the planes, combos 3,
    /// 5 and 6, and VIP) are owned permanently and can be restored. Consumable items can be bought
    /// again and again, and each purchase calls ProcessPurchase once more.
    /// </summary>
    private void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier.
        builder.AddProduct(SKU_REMOVE_ADS, ProductType.NonConsumable);

        // A new product needs an AddProduct call here, or WithID will not find it and BuyProductID
        // will only log a failure.
        builder.AddProduct(SKU_CRYSTAL1, ProductType.Consumable);

        builder.AddProduct(SKU_CRYSTAL2, ProductType.Consumable);

        builder.AddProduct(SKU_CRYSTAL3, ProductType.Consumable);

        builder.AddProduct(SKU_ENERGY1, ProductType.Consumable);

        builder.AddProduct(SKU_ENERGY2, ProductType.Consumable);

        builder.AddProduct(SKU_ENERGY3, ProductType.Consumable);

        builder.AddProduct(SKU_PLANE1, ProductType.NonConsumable);

        builder.AddProduct(SKU_GOLD_CHEAP1, ProductType.Consumable);

        builder.AddProduct(SKU_GOLD_CHEAP2, ProductType.Consumable);

        builder.AddProduct(SKU_GOLD_CHEAP3, ProductType.Consumable);

        builder.AddProduct(SKU_CRYSTAL_CHEAP1, ProductType.Consumable);

        builder.AddProduct(SKU_CRYSTAL_CHEAP2, ProductType.Consumable);

        builder.AddProduct(SKU_CRYSTAL_CHEAP3, ProductType.Consumable);

        builder.AddProduct(SKU_ENERGY_CHEAP, ProductType.Consumable);

        builder.AddProduct(SKU_COMBO1, ProductType.Consumable);

        builder.AddProduct(SKU_COMBO2, ProductType.Consumable);

        builder.AddProduct(SKU_COMBO3, ProductType.NonConsumable);

        builder.AddProduct(SKU_COMBO4, ProductType.Consumable);

        builder.AddProduct(SKU_COMBO5, ProductType.NonConsumable);

        builder.AddProduct(SKU_COMBO6, ProductType.NonConsumable);

        builder.AddProduct(SKU_VIP, ProductType.NonConsumable);

        builder.AddProduct(SKU_PLANE_PHOENIX, ProductType.NonConsumable);

        builder.AddProduct(SKU_PLANE_DARKBUSTER, ProductType.NonConsumable);

        // The validator checks receipts against the tangle data and the app's own bundle
        // identifier. ProcessPurchase uses it for every purchase, so it must be created before
        // Initialize below.
        validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);


        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both references are assigned together in OnInitialized, so this stays false after
    /// OnInitializeFailed until initialization is run again and succeeds.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    //  
    // --- IStoreListener
    //

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed " + error);
    }


    /// <summary>
    /// Called once the store has loaded the configured products. From this point on, IsInitialized
    /// returns true and BuyProductID can start purchases.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        // Walks every product the store returned and copies its localized price into the matching
        // label field, for example a crystal1 price shown as "€1,09" replaces "0.99 USD" in
        // textCrystal1.
        for (int i = 0; i < m_StoreController.products.all.Length; i++)
        {
            // The cases use literal IDs that duplicate the SKU fields. If a SKU string changes,
            // its case here must change too, or that label will keep its default text.
            switch (m_StoreController.products.all[i].definition.id)
            {
                case "com.zenvirio.galaxy.crystal1":
                    textCrystal1 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.crystal2":
                    textCrystal2 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.crystal3":
                    textCrystal3 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.energy1":
                    textEnergy1 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.energy2":
                    textEnergy2 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.energy3":
                    textEnergy3 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.remove_ads":
                    textRemoveAds = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.gold1":
                    textGoldCheap1 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.gold2":
                    textGoldCheap2 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.gold3":
                    textGoldCheap3 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.vip":
                    textVip = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.energy4":
                    textEnergyCheap = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.crystal5":
                    textCrystalCheap1 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.crystal6":
                    textCrystalCheap2 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.crystal7":
                    textCrystalCheap3 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.combo1":
                    textCombo1 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.combo2":
                    textCombo2 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.combo3":
                    textCombo3 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.combo4":
                    textCombo4 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.combo5":
                    textCombo5 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.combo6":
                    textCombo6 = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.plane1":
                    // The plane1 price goes to textThunder, the label that pairs with SKU_PLANE1.
                    textThunder = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.phoenix":
                    textPhoenixPlane = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
                case "com.zenvirio.galaxy.darkbuster":
                    textDarkBusterPlane = m_StoreController.products.all[i].metadata.localizedPriceString;
                    break;
            }
        }
    }


    /// <summary>
    /// Only logs the failure. No reward is granted, and the success popup is not shown.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }


    /// <summary>
    /// The store calls this for each new purchase, for purchases left unfinished earlier, and for
    /// restored transactions. The receipt is validated first, and then a single branch matching the
    /// product ID grants the reward.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Starts as true and is set to false only when the validator rejects the receipt.
        bool validPurchase = true;

        // Only IAPSecurityException is caught, so any other exception type thrown while validating
        // leaves this method before a result is returned.
        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(args.purchasedProduct.receipt);
            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            // On Apple stores one receipt can list several products, so this loop can log more
            // than one entry. Only args.purchasedProduct decides what is granted below.
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log("Product ID: " + productReceipt.productID);
                Debug.Log("Purchase date: " + productReceipt.purchaseDate);
                Debug.Log("Receipt: " + productReceipt);
            }

        }
        catch (IAPSecurityException)
        {
            // A rejected receipt skips every grant branch below, yet execution still reaches the
            // Complete return at the end.
            Debug.Log("Invalid receipt, not unlocking content");
            validPurchase = false;
        }

        // All branches compare the ID with StringComparison.Ordinal, so the ID must match the SKU
        // exactly, including letter case.
        if (validPurchase)
        {
            // Remove ads updates four things in order: the ad controller flag, the stored setting,
            // the item UI, and then the banner is hidden.
            if (String.Equals(args.purchasedProduct.definition.id, SKU_REMOVE_ADS, StringComparison.Ordinal))
            {
                AdmobController.instance.isAdsPurchased = true;
                DataSocial.instance.SetIsRemoveAds(1);
                UIItemControl.instance.CheckRemoveAds();
                // click mua remove ads roi moi an di banner
                AdmobController.instance.HideBanner();
                ShowPopupSuccess("Remove ads successful !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_CRYSTAL1, StringComparison.Ordinal))
            {
                // The consumable currency branches all follow the same order: log an analytics
                // event, add the amount, save it, refresh the menu text, and then show the popup.
                SDKManager.instance.LogScreenGoogleAnalytics("Buy 20 Crystals pack");
                Constants.AddCrystal(20);
                Constants.SaveCrystal();
                MenuEventListener.instance.UpdateText();
                UIListItem.instance.popupSuccess.SetActive(true);
                ShowPopupSuccess("20 Crystals successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_CRYSTAL2, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy 90 Crystals pack");
                Constants.AddCrystal(90);
                Constants.SaveCrystal();
                MenuEventListener.instance.UpdateText();
                UIListItem.instance.popupSuccess.SetActive(true);
                ShowPopupSuccess("90 Crystals successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_CRYSTAL3, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy 200 Crystals pack");
                // The amount granted and shown in the popup here is 210.
                Constants.AddCrystal(210);
                Constants.SaveCrystal();
                MenuEventListener.instance.UpdateText();
                UIListItem.instance.popupSuccess.SetActive(true);
                ShowPopupSuccess("210 Crystals successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_ENERGY1, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy 15 Energies pack");
                Constants.AddEnergy(15);
                Constants.SaveEnergy();
                MenuEventListener.instance.UpdateText();
                UIListItem.instance.popupSuccess.SetActive(true);
                ShowPopupSuccess("15 Energies successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_ENERGY2, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy 40 Energies pack");
                Constants.AddEnergy(40);
                Constants.SaveEnergy();
                MenuEventListener.instance.UpdateText();
                UIListItem.instance.popupSuccess.SetActive(true);
                ShowPopupSuccess("40 Energies successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_ENERGY3, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy 100 Energies pack");
                Constants.AddEnergy(100);
                Constants.SaveEnergy();
                MenuEventListener.instance.UpdateText();
                UIListItem.instance.popupSuccess.SetActive(true);
                ShowPopupSuccess("100 Energies successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_PLANE1, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy ThunderStorm pack");

                // Sets the lock value of plane index 5 to 1. This branch shows its result in the
                // menu's lock notification instead of the success popup.
                Constants.SetLockPlane(5, 1);
                MenuEventListener.instance.popupNotiLock.SetActive(true);
                MenuEventListener.instance.txtNotiLock.text = "Unlock successful !";
                MenuEventListener.instance.txtNotiLock.color = new Color(247f, 255f, 0, 1);
                MenuEventListener.instance.CheckActive();
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_GOLD_CHEAP1, StringComparison.Ordinal))
            {
                // The cheap gold packs add coins, save them and show the popup. They do not call
                // popupSuccess.SetActive themselves, because ShowPopupSuccess already does that.
                SDKManager.instance.LogScreenGoogleAnalytics("Buy 9000 gold cheap pack");
                Constants.AddCoin(9000);
                Constants.SaveCoin();
                MenuEventListener.instance.UpdateText();
                ShowPopupSuccess("9000 gold successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_GOLD_CHEAP2, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy 20000 gold cheap pack");
                Constants.AddCoin(20000);
                Constants.SaveCoin();
                MenuEventListener.instance.UpdateText();
                ShowPopupSuccess("20000 gold successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_GOLD_CHEAP3, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy 100000 gold cheap pack");
                Constants.AddCoin(100000);
                Constants.SaveCoin();
                MenuEventListener.instance.UpdateText();
                ShowPopupSuccess("100000 gold successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_CRYSTAL_CHEAP1, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy 35 crystals cheap pack");
                Constants.AddCrystal(35);
                Constants.SaveCrystal();
                MenuEventListener.instance.UpdateText();
                ShowPopupSuccess("35 crystals successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_CRYSTAL_CHEAP2, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy 120 crystals cheap pack");
                Constants.AddCrystal(120);
                Constants.SaveCrystal();
                MenuEventListener.instance.UpdateText();
                ShowPopupSuccess("120 crystals successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_CRYSTAL_CHEAP3, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy 300  crystals cheap pack");
                Constants.AddCrystal(300);
                Constants.SaveCrystal();
                MenuEventListener.instance.UpdateText();
                ShowPopupSuccess("300 crystals successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_ENERGY_CHEAP, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy full 100 Energies pack");
                // This overwrites energy instead of adding to it: a player with 37 energy ends up
                // with exactly 100, and the value is then saved.
                Constants.energyToPlay.Value = 100;
                Constants.SaveEnergy();
                MenuEventListener.instance.UpdateText();
                ShowPopupSuccess("Fill max your energy successfully !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_COMBO1, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy Combo 1 pack");
                // Each counter is raised on its wrapper and then persisted through its setter. For
                // example, 5 rockets become 25, and SetRocket(25) stores that value.
                Constants.totalRocketClick.Value += 20;
                Constants.SetRocket((int)Constants.totalRocketClick);
                Constants.totalShieldClick.Value += 20;
                Constants.SetShield((int)Constants.totalShieldClick);
                Constants.totalSupportClick.Value += 20;
                Constants.SetSupport((int)Constants.totalSupportClick);
                // Refreshes the item buttons so the new counts are reflected.
                UIListItem.instance.CheckEnableButton();
                ShowPopupSuccess("Starter pack successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_COMBO2, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy Combo 2 pack");
                Constants.AddCoin(15000);
                Constants.SaveCoin();
                // Coins and crystals are each saved right after they are added, so both amounts
                // persist.
                Constants.AddCrystal(150);
                Constants.SaveCrystal();
                MenuEventListener.instance.UpdateText();
                ShowPopupSuccess("Treasure pack successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_COMBO3, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy Combo 3 pack");
                // Sets the lock value of plane indices 2 and 7 to 1, adds 300 energy, and records
                // the combo flag that CheckWasBuyCombo reads when it refreshes the UI.
                Constants.SetLockPlane(2, 1);
                Constants.SetLockPlane(7, 1);
                Constants.AddEnergy(300);
                Constants.SaveEnergy();
                Constants.SetBuyComboSharp(1);
                UIListItem.instance.CheckWasBuyCombo();
                MenuEventListener.instance.UpdateText();
                ShowPopupSuccess("Conquer pack successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_COMBO4, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy Combo 4 pack");
                Constants.AddCoin(5000);
                Constants.SaveCoin();
                Constants.AddCrystal(50);
                Constants.SaveCrystal();
                MenuEventListener.instance.UpdateText();
                ShowPopupSuccess("Lucky box successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_COMBO5, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy Combo 5 pack");
                // Runs for indices 0 to 9, which sets the lock value of ten planes to 1 before the
                // all-combo flag is recorded.
                for (int i = 0; i < 10; i++)
                {
                    Constants.SetLockPlane(i, 1);
                }
                Constants.SetBuyComboAll(1);
                UIListItem.instance.CheckWasBuyCombo();
                ShowPopupSuccess("Invincible crew successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_COMBO6, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy Combo 6 pack");
                // Sets the lock value of plane index 9 to 1, adds coins and crystals, and records
                // the combo flag before the UI refresh.
                Constants.SetLockPlane(9, 1);
                Constants.AddCoin(30000);
                Constants.SaveCoin();
                Constants.AddCrystal(150);
                Constants.SaveCrystal();
                Constants.SetBuyComboDW(1);
                UIListItem.instance.CheckWasBuyCombo();
                MenuEventListener.instance.UpdateText();
                ShowPopupSuccess("D.W is coming successfully received !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_VIP, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy Vip Galaxy");
                // The VIP state change happens inside VipController.BuyVip, and CheckBuyVip then
                // updates the item UI to match.
                VipController.instance.BuyVip();
                UIItemControl.instance.CheckBuyVip();
                ShowPopupSuccess("Congratulation! You're become Vip Galaxy !");
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_PLANE_PHOENIX, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy Phoenix Plane");
                // The plane index is currentPlane minus 1, while CheckLockPlane gets currentPlane
                // itself. For example, with currentPlane 6, index 5 is unlocked and
                // CheckLockPlane(6) is called.
                Constants.SetLockPlane((int)Constants.currentPlane - 1, 1);
                MenuEventListener.instance.CheckLockPlane((int)Constants.currentPlane);
                DialogSocial.instance.ShowDialog("UNLOCK SPACESHIP SUCCESSFUL !");
                // Only one achievement is saved per purchase, checked in order. If progress 7 is
                // 0, achievement 8 is saved. If 7 is 1 and 8 is 0, achievement 9 is saved. If 8 is
                // 1 and 9 is 0, achievement 10 is saved. For example, with 7 = 1, 8 = 1 and 9 = 0,
                // only the third test passes, so SaveAchievement1(10) runs.
                if (Constants.GetAchievementProcess(7) == 0)
                {
                    Constants.SaveAchievement1(8);
                }
                else if (Constants.GetAchievementProcess(7) == 1
                    && Constants.GetAchievementProcess(8) == 0)
                {
                    Constants.SaveAchievement1(9);
                }
                else if (Constants.GetAchievementProcess(8) == 1
                    && Constants.GetAchievementProcess(9) == 0)
                {
                    Constants.SaveAchievement1(10);
                }
            }

            else if (String.Equals(args.purchasedProduct.definition.id, SKU_PLANE_DARKBUSTER, StringComparison.Ordinal))
            {
                SDKManager.instance.LogScreenGoogleAnalytics("Buy Dark Buster Plane");
                // Uses the same unlock step and the same achievement sequence as the Phoenix
                // branch above.
                Constants.SetLockPlane((int)Constants.currentPlane - 1, 1);
                MenuEventListener.instance.CheckLockPlane((int)Constants.currentPlane);
                DialogSocial.instance.ShowDialog("UNLOCK SPACESHIP SUCCESSFUL !");
                if (Constants.GetAchievementProcess(7) == 0)
                {
                    Constants.SaveAchievement1(8);
                }
                else if (Constants.GetAchievementProcess(7) == 1
                    && Constants.GetAchievementProcess(8) == 0)
                {
                    Constants.SaveAchievement1(9);
                }
                else if (Constants.GetAchievementProcess(8) == 1
                    && Constants.GetAchievementProcess(9) == 0)
                {
                    Constants.SaveAchievement1(10);
                }
            }

            else
            {
                // An ID that no branch matches is only logged, and the purchase is still marked
                // Complete below.
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));

            }

        }

        // Return a flag indicating wither this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Used by most grant branches. It activates the shared success popup and then sets its text,
    /// so the latest call's message is the one shown.
    /// </summary>
    private void ShowPopupSuccess(string content)
    {
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = content;
    }
}
