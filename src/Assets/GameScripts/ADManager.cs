/*
 * Shows a rewarded video ad. When the player watches it to the end, it adds the current run's
 * apples to the saved total and returns to the main menu; a skipped or failed ad is only logged.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ADManager : MonoBehaviour
{
    public GameObject gameManager;

    /// <summary>
    /// If no ad is ready the call does nothing, so there is no reward and no menu change.
    /// </summary>
    public void ShowAd()
    {
        //if Ads are Ready show ads
        if (Advertisement.IsReady())
        {
            //ads variable
            string myPlacementID = "rewardedVideo";
            
            // shows the ad
            var showOptions = new ShowOptions { resultCallback = HandleResult };
            Advertisement.Show(myPlacementID, showOptions);
        }
    }

    private void HandleResult(ShowResult Result)
    {
        switch (Result)
        {
            case ShowResult.Finished:
                //gives the reward
                GameManager gManager = gameManager.GetComponent<GameManager>();
                
                // If MissedATargetUI or YouHitARottenApple already saved this run, the same apples
                // are added a second time; e.g. 7 collected on 40 saved gives 47, then 54.
                PlayerPrefs.SetInt("TotalApples", PlayerPrefs.GetInt("TotalApples") + gManager.applesCollectedScore);
                gManager.GameMainMenu();
                break;
            case ShowResult.Skipped:
                Debug.Log("player skipped ad");
                break;
            case ShowResult.Failed:
                Debug.Log("failed to launch the ad");
                break;
        }
    }
}
