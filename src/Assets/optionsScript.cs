/*
 * Shows and hides the options panel and its navigation together, with optionsOn tracking whether
 * they are visible. It also resets level progress and quits the application.
 */
using UnityEngine;

public class optionsScript : MonoBehaviour
{
    public GameObject optionsPanel;
    public GameObject optionsNav;
    private bool optionsOn;

    // Start is called before the first frame update
    void Start()
    {
        optionsPanel.SetActive(false);
        optionsNav.SetActive(false);
    }

    public void ActivateOptionsPanel()
    {
        if(optionsOn == false)
        {
            optionsOn = true;
            optionsPanel.SetActive(true);
            optionsNav.SetActive(true);
        }
        else
        {
            optionsOn = false;
            optionsPanel.SetActive(false);
            optionsNav.SetActive(false);
        }
    }

    public void DeactivateOptionsPanel()
    {
       if(optionsOn)
        {
            optionsOn = false;
            optionsPanel.SetActive(false);
            optionsNav.SetActive(false);
        }
    }

    public void RestartProgress()
    {
        // Only level progress is reset; the saved switch count and saved question keys are kept.
        PlayerPrefs.SetInt("levelNum", 0);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
