/*
 * A menu panel that opens when NeedShowWindow carries an id equal to its WindowId and closes with
 * its button. It subscribes in Awake, which runs before any Start, so it is already listening when
 * a menu button can be pressed. It unsubscribes in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIMenuInfoWindow : MonoBehaviour
{
    [SerializeField] private RectTransform ContentContainer;
    [SerializeField]
    private Button CloseWindowButton;
    [SerializeField] private string WindowId;

    void Awake()
    {
        UIMainMenuWindow.NeedShowWindow += UiMainMenuWindowOnNeedShowWindow;
    }

    void UiMainMenuWindowOnNeedShowWindow(string windowId)
    {
        if (windowId.Equals(WindowId))
        {
            ContentContainer.gameObject.SetActive(true);
        }
    }

    // Use this for initialization
    void Start()
    {
        InitUI();
    }

    private void InitUI()
    {
        CloseWindowButton.onClick.AddListener(() =>
        {
            ContentContainer.gameObject.SetActive(false);
        });
    }

    private void OnDestroy()
    {
        UIMainMenuWindow.NeedShowWindow -= UiMainMenuWindowOnNeedShowWindow;
    }
}
