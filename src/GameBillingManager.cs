/*
 * Runs in-app billing through static state in three stages. init registers the products and
 * listeners and opens the store. A successful setup result requests product details, and a
 * successful details result consumes any coin packs still owned and marks the manager ready.
 * Purchase results go through OnProductPurchased, which consumes each bought coin pack so it can
 * be bought again.
 */
using UnityEngine;

public class GameBillingManager : MonoBehaviour
{

    /// <summary>
    /// Set to true only once product details load successfully; nothing here sets it back to false.
    /// </summary>
    private static bool _isInited = false;

    /// <summary>
    /// Must run before purchase or consume. It registers six coin packs and the ad-removal item,
    /// wires three listeners, and then opens the store connection, whose result arrives in
    /// OnBillingConnected.
    /// </summary>
    public static void init()
    {
        AndroidInAppPurchaseManager.instance.addProduct("com.realfootball.coins100");
        AndroidInAppPurchaseManager.instance.addProduct("com.realfootball.coins250");
        AndroidInAppPurchaseManager.instance.addProduct("com.realfootball.coins500");
        AndroidInAppPurchaseManager.instance.addProduct("com.realfootball.coins1000");
        AndroidInAppPurchaseManager.instance.addProduct("com.realfootball.coins5000");
        AndroidInAppPurchaseManager.instance.addProduct("com.realfootball.coins10000");
        AndroidInAppPurchaseManager.instance.addProduct("com.realfootball.removeads");
        
        AndroidInAppPurchaseManager.instance.addEventListener("on_product_purchased", OnProductPurchased);
        AndroidInAppPurchaseManager.instance.addEventListener("on_product_consumed", OnProductConsumed);
        AndroidInAppPurchaseManager.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
        
        // Listeners are attached before this call, so a setup result raised during it still
        // reaches OnBillingConnected.
        AndroidInAppPurchaseManager.instance.loadStore("YOUR_BASE64_ENCODED_PUBLIC_KEY");
    }
    
    /// <summary>
    /// Starts a purchase for the given SKU; its outcome arrives through OnProductPurchased.
    /// </summary>
    public static void purchase(string SKU)
    {
        AndroidInAppPurchaseManager.instance.purchase(SKU);
    }

    /// <summary>
    /// Asks the store to consume an owned item; the result arrives through OnProductConsumed.
    /// </summary>
    public static void consume(string SKU)
    {
        AndroidInAppPurchaseManager.instance.consume(SKU);
    }



    public static bool isInited
    {
        get {
            return _isInited;
        }
    }

    //--------------------------------------
    // PRIVATE METHODS
    //--------------------------------------
    
    
    private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
        // Each coin pack is consumed right after purchase so it can be bought again. The
        // ad-removal item is not consumed, so it stays owned, and unknown SKUs fall through with
        // no action.
        switch(purchase.SKU)
        {
        case "com.realfootball.coins100":
            consume("com.realfootball.coins100");
            break;
        case "com.realfootball.coins250":
            consume("com.realfootball.coins250");
            break;
        case "com.realfootball.coins500":
            consume("com.realfootball.coins500");
            break;
        case "com.realfootball.coins1000":
            consume("com.realfootball.coins1000");
            break;
        case "com.realfootball.coins5000":
            consume("com.realfootball.coins5000");
            break;

        case "com.realfootball.coins10000":
            consume("com.realfootball.coins10000");
            break;

        case "com.realfootball.removeads":
            break;
        }
    }
    private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
        switch(purchase.SKU)
        {
        }

    }
    
    
    //--------------------------------------
    // EVENTS
    //--------------------------------------
    
    private static void OnProductPurchased(CEvent e) {
        
        // The as cast yields null for any payload that is not a BillingResult.
        BillingResult result = e.data as BillingResult;
        if(result.isSuccess) {
            OnProcessingPurchasedProduct(result.purchase);
        } else {
            // On failure the user sees the response code and message in a native dialog; the log
            // line below runs in both cases.
            AndroidMessage.Create("Product Purchase Failed", result.response.ToString() + " " + result.message);
        }
        
        Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message );
    }

    private static void OnProductConsumed(CEvent e) {
        BillingResult result = e.data as BillingResult;
        if(result.isSuccess) {
            OnProcessingConsumeProduct(result.purchase);
        } else {
            AndroidMessage.Create("Product Cousume Failed", result.response.ToString() + " " + result.message);
        }
        
        Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message );
    }

    private static void OnBillingConnected(CEvent e) {

        BillingResult result = e.data as BillingResult;
        // The listener is removed before anything else, so this handler runs for one setup result
        // only.
        AndroidInAppPurchaseManager.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);
        
        // Product details are requested only after a successful connection; on failure the flow
        // stops here and isInited stays false.
        if(result.isSuccess) {
            AndroidInAppPurchaseManager.instance.addEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
            AndroidInAppPurchaseManager.instance.retrieveProducDetails();
        }
        
        // The response dialog appears after both success and failure.
        AndroidMessage.Create("Connection Responce", result.response.ToString() + " " + result.message);
        Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message );
        
    }
    
    private static void OnRetriveProductsFinised(CEvent e) {
        BillingResult result = e.data as BillingResult;
        
        // Same one-shot removal as in OnBillingConnected, so only the first details result is
        // handled.
        AndroidInAppPurchaseManager.instance.removeEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
        
        if(result.isSuccess) {
            // Leftover coin packs are queued for consumption before the ready flag is set.
            UpdateStoreData();
            _isInited = true;
        } else {
            AndroidMessage.Create("Connection Responce", result.response.ToString() + " " + result.message);
        }
    }
    
    /// <summary>
    /// Reads the inventory loaded after connection and calls consume for each coin pack it still
    /// lists as purchased, so a pack that was bought but not yet consumed becomes purchasable
    /// again.
    /// </summary>
    public static void UpdateStoreData() {
        // CURRENCY
        if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("com.realfootball.coins100")) {
            consume("com.realfootball.coins100");
        }
        
        if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("com.realfootball.coins250")){
            consume("com.realfootball.coins250");
        }
        
        if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("com.realfootball.coins500")){
            consume("com.realfootball.coins500");
        }
        
        if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("com.realfootball.coins1000")){
            consume("com.realfootball.coins1000");
        }
        
        if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("com.realfootball.coins5000")){
            consume("com.realfootball.coins5000");
        }

        if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("com.realfootball.coins10000")){
            consume("com.realfootball.coins10000");
        }
        
        // REMOVE ADS
        if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("com.realfootball.removeads")){
        }
    }
}
