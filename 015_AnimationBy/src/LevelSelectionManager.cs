/*
 * Fills the level selector buttons from a level config and the player's progress, and spreads them
 * over pages reached with the previous and next buttons. ConfigLevels opens page 1 when it
 * finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelSelectionManager : MonoBehaviour
{
    [SerializeField] private LevelSelectorHelper[] levelSelectors;
    [SerializeField] private GameObject[] levelPages;
    [SerializeField] private Button previousPageButton;
    [SerializeField] private Button nextPageButton;

    [HideInInspector] public Level[] levels;

    void Start()
    {
        // The selector components are disabled only when both screen dimensions are below 2048
        // pixels.
        if (Screen.width < 2048 && Screen.height < 2048)
        {
            foreach (var selector in levelSelectors)
            {
                selector.enabled = false;
            }
        }
    }

    public void ConfigLevels(Level[] bombsLevelConfig, int playerOverallProgress, Action<int> StartLevel)
    {
        // levelSelectors needs at least as many entries as the config has levels.
        for (int i = 0; i < bombsLevelConfig.Length; i++)
        {
            // levelId is 1-based and declared inside the loop, so each click listener captures its
            // own value.
            var levelId = (i + 1);
            levelSelectors[i].levelId.text = levelId.ToString();

            // With progress 3, levels 1 and 2 show as completed, level 3 as open, and levels 4 and
            // up as locked.
            if (playerOverallProgress >= levelId)
            {
                levelSelectors[i].levelButton.gameObject.SetActive(true);
                levelSelectors[i].levelButton.onClick.AddListener(delegate { StartLevel(levelId); });
                // Levels below the progress are completed.
                levelSelectors[i].SetButtonImage(playerOverallProgress > levelId);
            }
            else
            {
                levelSelectors[i].SetEnabled(false, false);
                levelSelectors[i].levelId.gameObject.SetActive(true);
            }
        }

        levels = bombsLevelConfig;
        UpdatePages(1);
    }

    private void UpdatePages(int pageNumber)
    {
        previousPageButton.onClick.RemoveAllListeners();
        nextPageButton.onClick.RemoveAllListeners();
        // The listeners are rebound on every call, so each button always moves one page away from
        // the page now shown.
        previousPageButton.onClick.AddListener(delegate { UpdatePages(pageNumber - 1); });
        nextPageButton.onClick.AddListener(delegate { UpdatePages(pageNumber + 1); });

        for (int i = 0; i < levelPages.Length; i++)
        {
            levelPages[i].SetActive(i == (pageNumber - 1) ? true : false);

            // Page 1 disables the previous button and the last page disables the next button,
            // which keeps pageNumber between 1 and levelPages.Length.
            previousPageButton.interactable = pageNumber == 1 ? false : true;
            nextPageButton.interactable = pageNumber == levelPages.Length ? false : true;
        }
    }
}
