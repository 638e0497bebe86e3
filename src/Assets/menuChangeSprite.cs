/*
 * Every frame, reads the saved "levelNum" and marks level-select buttons 1 to 6 as unlocked once
 * progress reaches 5, 15, 30, 45, 60 and 75. These are the counts at which InstantiateLetters ends
 * each earlier band. Button 0 is never changed. Because the value is reread each frame, a change
 * to the saved progress shows on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class menuChangeSprite : MonoBehaviour
{
    public Image[] menuButtons;

    public Sprite unlockedSprite;
    public Sprite lockedSprite;

    private int levelNumber;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        unlockLevels();
    }

    private void unlockLevels()
    {
        levelNumber = PlayerPrefs.GetInt("levelNum");

        if(levelNumber >= 5)
        {
            menuButtons[1].sprite = unlockedSprite;
        }
        else
        {
            menuButtons[1].sprite = lockedSprite;
        }

        if (levelNumber >= 15)
        {
            menuButtons[2].sprite = unlockedSprite;
        }
        else
        {
            menuButtons[2].sprite = lockedSprite;
        }

        if (levelNumber >= 30)
        {
            menuButtons[3].sprite = unlockedSprite;
        }
        else
        {
            menuButtons[3].sprite = lockedSprite;
        }

        if (levelNumber >= 45)
        {
            menuButtons[4].sprite = unlockedSprite;
        }
        else
        {
            menuButtons[4].sprite = lockedSprite;
        }

        if (levelNumber >= 60)
        {
            menuButtons[5].sprite = unlockedSprite;
        }
        else
        {
            menuButtons[5].sprite = lockedSprite;
        }

        if (levelNumber >= 75)
        {
            menuButtons[6].sprite = unlockedSprite;
        }
        else
        {
            menuButtons[6].sprite = lockedSprite;
        }
    }
}
