/*
 * Shows the privacy panel until the player accepts, and stores acceptance in PlayerPrefs.
 * GameConstants.policyPanelOn records whether the panel is out of the way, and MainMenu checks it
 * before opening the exit panel.
 */
using UnityEngine;

public class PrivacyPolicy : MonoBehaviour {


    public GameObject privacyPanel;
    public string privacyLink;

                                                                                                                 // Use this for initialization
    void Start () {

        //Check if user has accepted, No, Show Privacy Panel for once

        if(PlayerPrefs.GetInt(GameConstants.privacy)==1)
        {
            GameConstants.policyPanelOn = true;
            privacyPanel.SetActive(false);
        }
        else
        {
            // Without acceptance, the panel shows only once privacyCount reaches 3, and the count
            // goes back to 0.
            if (GameConstants.privacyCount >= 3)
            {
                GameConstants.policyPanelOn = false;
                togglePrivacyPanel(true);
                GameConstants.privacyCount = 0;
            }
        }
        

	}

    public void togglePrivacyPanel(bool val)
    {
        if(val)
        {
            privacyPanel.SetActive(true);
            GameConstants.policyPanelOn = false;
        }
        else
        {
            privacyPanel.SetActive(false);
            GameConstants.policyPanelOn = true;
        }
    }

    public void acceptPolicy()
    {
        privacyPanel.SetActive(false);
        GameConstants.policyPanelOn = true;
        PlayerPrefs.SetInt(GameConstants.privacy, 1);
        PlayerPrefs.Save();
    }

    public void declinePolicy()
    {
        // Declining hides the panel and starts ads without consent, but leaves the stored flag and
        // policyPanelOn unchanged.
        privacyPanel.SetActive(false);
        TsAdsManager.initializeAllAdsWithoutConsent();
    }

    public void visitWebsite()
    {
        Application.OpenURL(privacyLink);
    }
}
