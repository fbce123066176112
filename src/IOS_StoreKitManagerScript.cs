/*
 * Bridges iOS purchases. Static methods call native purchase and restore functions, and results
 * come back as messages to the event methods by name. The object survives scene loads and renames
 * itself in Start, so native code can reach it by that name.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IOS_StoreKitManagerScript : MonoBehaviour {
    
	[DllImport("__Internal")]
    private static extern void _purchaseItem(string inApp_id);

    [DllImport("__Internal")]
    private static extern void _restoreNonConsumableItems();

    //--------------------------------------
    // INITIALIZE
    //--------------------------------------
    
    void Awake() {
		// Kept across scenes, so purchase results that arrive after a scene change still find a
		// receiver.
		DontDestroyOnLoad(gameObject);
    }
    
    
    // Use this for initialization
    void Start () {
		name = "IOS_StoreKitManager";
    }
    
    // Update is called once per frame
    void Update () {
        
    }


    //--------------------------------------
    // PUBLIC METHODS
    //--------------------------------------
    
    public static void PurchaseItem(string itemID) {
        _purchaseItem(itemID);
    }

    public static void RestoreProducts()
    {
        _restoreNonConsumableItems();
    }
    
    
    //--------------------------------------
    // EVENTS
    //--------------------------------------
    
    void InAppSuccessfull(string name)
    {
		// Every successful purchase, whatever its id, turns ads off and hides both banners; the
		// passed name is only logged.
		Debug.Log (name + " InAppSuccessfull KEY " + name);

		Constants.disableAds();
		// Expects an object tagged UI that carries the banner manager component.
		GameObject.FindGameObjectWithTag("UI").GetComponent<RevmobUIManager>().HideRevmobBanner();
		AdMobManager.instance.hide();

    }

    void InAppFailed(string name)
    {
        
        Debug.Log(name + " InAppFailed KEY " + name);
    }
    
    void RestoreSuccessfull(string name)
    {
		// A successful restore takes the same ad-disabling steps as a purchase.
		Debug.Log (name + " RestoreSuccessfull JANE ROE");

		Constants.disableAds();
		GameObject.FindGameObjectWithTag("UI").GetComponent<RevmobUIManager>().HideRevmobBanner();
		AdMobManager.instance.hide();
       
    }
    void RestoreFailed(string name)
    {
        Debug.Log(name + " RestoreFailed JANE ROE");
    }
}
