/*
 * In-game settings panel. Its open button toggles the panel and pauses the game while it is shown,
 * and close hides it and resumes. The menu and restart buttons set timeScale back to 1 before
 * loading a scene, so a pause does not carry over.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UISettingsWindow : MonoBehaviour
{
    [SerializeField] private RectTransform ContentContainer;
    [SerializeField]
    private Button ButtonBackToMenu;
    [SerializeField]
    private Button ButtonRestartLevel;
    [SerializeField]
    [Space(10)] 
    private Button ButtonOpenWindow;
    [SerializeField]
    private Button ButtonCloseWindow;

    void Awake()
    {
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
        ButtonOpenWindow.onClick.AddListener(() =>
        {
            ContentContainer.gameObject.SetActive(!ContentContainer.gameObject.activeInHierarchy);
            Time.timeScale = ContentContainer.gameObject.activeInHierarchy ? 0 : 1;
        });
        ButtonCloseWindow.onClick.AddListener(() =>
        {
            Time.timeScale = 1;
            ContentContainer.gameObject.SetActive(false);
        });
    }

    private void OnDestroy()
    {
    }
}
