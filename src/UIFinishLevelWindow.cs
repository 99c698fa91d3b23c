/*
 * Shows the end-of-level result. When LevelFinishPoint raises LevelIsFinished, it reads the
 * calculated rating and writes it into the label. It raises the selected level's stored stars if
 * the rating's numeric value is higher, then opens the panel and pauses the game. Each button
 * first sets timeScale back to 1, because the pause would otherwise carry into the loaded scene.
 * It then loads the menu, reloads the game scene, or reloads it for the next level after changing
 * the selected level id.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIFinishLevelWindow : MonoBehaviour
{
    [SerializeField] private RectTransform ContentContainer;

    [Space(10)]
    [SerializeField]
    private Text LevelRatingText;
    [SerializeField]
    private Button ButtonBackToMenu;
    [SerializeField]
    private Button ButtonRestartLevel;
    [SerializeField]
    private Button ButtonNextLevel;
    
    private LevelFinishPoint.LevelFinishRating LevelRating;
    
    void Awake()
    {
        LevelFinishPoint.LevelIsFinished += LevelFinishPointOnLevelIsFinished;
    }
    // Use this for initialization
    void Start()
    {
        ButtonBackToMenu.onClick.AddListener(() =>
        {
            Time.timeScale = 1;
            SceneManager.LoadScene("MenuScene");
        });
        ButtonRestartLevel.onClick.AddListener(() =>
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        });
        ButtonNextLevel.onClick.AddListener(() =>
        {
            Time.timeScale = 1;
            AccountManager.Instance.SelectedLevelId = AccountManager.Instance.GetNextLevel().Id;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        });
    }

    private void LevelFinishPointOnLevelIsFinished(LevelFinishPoint finishPoint)
    {
        LevelRating = finishPoint.GetCalculatedRating();
        // Shows the enum name of the rating, for example "Excellent!!".
        LevelRatingText.text = String.Format("{0}!!", LevelRating);
        var curLevelData = AccountManager.Instance.GetSelectedLevel();
        // Only an improvement is stored; for example, a stored 3 and a rating worth 2 keeps 3.
        if (curLevelData.StarsAmmount < (int)LevelRating)
        {
            curLevelData.StarsAmmount = (int)LevelRating;
        }
        ContentContainer.gameObject.SetActive(true);

        Time.timeScale = 0;
    }

    private void OnDestroy()
    {
        LevelFinishPoint.LevelIsFinished -= LevelFinishPointOnLevelIsFinished;
    }
}
