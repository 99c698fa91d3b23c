/*
 * The level selection panel. When NeedShowWindow carries its WindowId, it opens and rebuilds the
 * list. It destroys the existing children of LevelsPanel and creates one UILevelItem for each
 * level in AccountManager's data.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMenuLevelsWindow : MonoBehaviour
{
    [SerializeField] private RectTransform ContentContainer;
    [SerializeField] private RectTransform LevelsPanel;
    [SerializeField] private Button CloseWindowButton;
    [SerializeField] private string WindowId;
    [SerializeField] private UILevelItem LevelItemPrefab;

    void Awake()
    {
        UIMainMenuWindow.NeedShowWindow += UiMainMenuWindowOnNeedShowWindow;
    }

    void UiMainMenuWindowOnNeedShowWindow(string windowId)
    {
        if (windowId.Equals(WindowId))
        {
            ContentContainer.gameObject.SetActive(true);
            GenerateUILevelsItems();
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

    private void GenerateUILevelsItems()
    {
        var levelsData = AccountManager.Instance.GetLevelsData();
        foreach (Transform child in LevelsPanel.transform)
        {
            // Destroy takes effect at the end of the frame, so old items are still children while
            // the new ones are added, but none of them survive into the next frame. Clearing first
            // keeps each opening from adding a duplicate set.
            Destroy(child.gameObject);
        }
        foreach (var curLevelData in levelsData.Levels)
        {
            var uiLevelItem = Instantiate(LevelItemPrefab);
            uiLevelItem.InitFrom(curLevelData);
            // worldPositionStays is false, so the items keep their local scale; the layout group of the panel places them.
            uiLevelItem.transform.SetParent(LevelsPanel,false);
        }
    }

    private void OnDestroy()
    {
        UIMainMenuWindow.NeedShowWindow -= UiMainMenuWindowOnNeedShowWindow;
    }
}
