/*
 * Forwards Facebook and Twitter share requests from C# to functions linked natively on iOS,
 * passing the message and whether to attach a screenshot.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IOS_SocialPluginManagerScript : MonoBehaviour
{
    /// <summary>
    /// __Internal binds to functions linked statically into the iOS app binary, so these calls work
    /// only in iOS builds.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _postOnFacebook(string message, bool shareScreenShot);
    
    [DllImport("__Internal")]
    private static extern void _postOnTwitter(string message, bool shareScreenShot);

    
    //--------------------------------------
    // INITIALIZE
    //--------------------------------------
    
    void Awake()
    {
    }
    
    
    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    
    
    //--------------------------------------
    // PUBLIC METHODS
    //--------------------------------------
    public static void PostOnFacebook(string message, bool shareScreenShot)
    {
        _postOnFacebook(message, shareScreenShot);
    }

    /// <summary>
    /// Logs a marker before the handoff, so the native call can be traced in device logs.
    /// </summary>
    public static void PostOnTwitter(string message, bool shareScreenShot)
    {
        Debug.Log("----------->>>>>>> PostOnTwitter UNITY");
        _postOnTwitter(message, shareScreenShot);
    }


}
