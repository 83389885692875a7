/*
 * Initializes Unity Ads once, when the component starts, using gameId. Test mode is off.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsRewardedButton : MonoBehaviour
{
    public string zoneId;
    public string gameId ="YOUR_UNITY_ADS_GAME_ID";

    void Start()
    {
        
        bool testMode = false;

        // Three guards each log a message and return, in this order: an empty id, an unsupported
        // platform, then an SDK that is already initialized. Initialize runs only when all three
        // pass.
        if (string.IsNullOrEmpty(gameId))
        {
            Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
            return;
        }

        if (!Advertisement.isSupported)
        {
            Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
            return;
        }

        if (Advertisement.isInitialized)
        {
            Debug.Log("Unity Ads is already initialized.");
            return;
        }

        Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", gameId, (testMode ? "enabled" : "disabled")));
        Advertisement.Initialize(gameId, testMode);
    }

   
}
