/*
 * Main menu buttons. Start and info raise the static NeedShowWindow event with a window id, which
 * the levels and info windows compare against their own WindowId. Exit quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenuWindow : MonoBehaviour
{
    [SerializeField]
    private Button ButtonStartGame;
    [SerializeField]
    private Button ButtonShowInfoWindow;
    [SerializeField]
    private Button ButtonExitFromApp;

    public delegate void MainMenuHandler(string windowId);

    public static event MainMenuHandler NeedShowWindow; 

    // Use this for initialization
    void Start()
    {
        InitUI();
    }

    private void InitUI()
    {
        ButtonStartGame.onClick.AddListener(() =>
            {
                // With no listener subscribed, the click does nothing.
                if (NeedShowWindow!=null)
                {
                    NeedShowWindow("LevelsWindow");
                }
            });
        ButtonShowInfoWindow.onClick.AddListener(() =>
        {
            if (NeedShowWindow != null)
            {
                NeedShowWindow("InfoWindow");
            }
        });
        ButtonExitFromApp.onClick.AddListener(() =>
        {
            Application.Quit();
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
