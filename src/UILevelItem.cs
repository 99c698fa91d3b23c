/*
 * One entry in the level list. InitFrom copies a level's id and star count, shows the id and fills
 * the star images. Clicking stores the id as the selected level and loads the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Класс для работы с Элементом меню - лвл
/// </summary>
public class UILevelItem : MonoBehaviour
{
    [SerializeField] private int LevelId;
    [SerializeField] private int StarsAmmount;
    [SerializeField] private Text LevelIndexText;
    [SerializeField] private Image[] StarsImages;
    [SerializeField] private Sprite[] StarsSprites;

    private Button _button;

    // Use this for initialization
    void Start()
    {
        _button = GetComponent<Button>();
        _button.onClick.AddListener(() =>
        {
            AccountManager.Instance.SelectedLevelId = LevelId;
            SceneManager.LoadScene("GameScene");
        });
    }

    public void InitFrom(AccountManager.GameLevelsData level)
    {        
        LevelId = level.Id;
        LevelIndexText.text = level.Id.ToString();
        StarsAmmount = level.StarsAmmount;
        // Максимум 3 звездочки.
        StarsAmmount = (Mathf.Clamp(StarsAmmount, 0, 3));
        // With zero stars the images keep the sprites the prefab gave them. Otherwise, for example
        // with 2 stars over 3 images, images 0 and 1 get StarsSprites[1] and image 2 gets
        // StarsSprites[0].
        if (StarsAmmount==0) return;
        for (var i = 0; i < StarsImages.Length; i++)
        {
            if (i < StarsAmmount)
            {
                StarsImages[i].sprite = StarsSprites[1];
            }
            else
            {
                StarsImages[i].sprite = StarsSprites[0];
            }
        }
    }
}
