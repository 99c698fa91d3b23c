/*
 * In-game info panel: the open button toggles the panel and pauses the game while it is shown, and
 * the close button hides it and resumes at normal speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameInfoWindow : MonoBehaviour
{
    [SerializeField] private RectTransform ContentContainer;
    [SerializeField]
    private Button OpenWindowButton;
    [SerializeField]
    private Button CloseWindowButton;

    // Use this for initialization
    void Start()
    {
        InitUI();
    }

    private void InitUI()
    {
        OpenWindowButton.onClick.AddListener(() =>
        {
            ContentContainer.gameObject.SetActive(!ContentContainer.gameObject.activeInHierarchy);
            // Reads the visibility just set, so the pause matches whether the panel is shown.
            Time.timeScale = ContentContainer.gameObject.activeInHierarchy?0:1;
        });
        CloseWindowButton.onClick.AddListener(() =>
        {
            ContentContainer.gameObject.SetActive(false);
            Time.timeScale = 1;
        });
    }
}
