/*
 * Shows one honor's details in a popup that Instance loads from a prefab and adds to the UI on
 * first use. Show fills the icon, name and descriptions, and the close button only hides the popup
 * so it can be shown again.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class UIMedalDetail : MonoBehaviour
{
    public UISprite medal;
    public UILabel desc;

    public UILabel desc1;

    public UILabel label;
    public UIProgressBar bar;
    public UILabel progress;
    public UILabel add;
    public GameObject close;

    private static UIMedalDetail instance;
    /// <summary>
    /// Indexed by data.level for type 5 honors: level 0 gives Ⅳ and level 3 gives Ⅰ, and any other
    /// level is out of range.
    /// </summary>
    private readonly string[] levelRoma = new string[] {"Ⅳ", "Ⅲ", "Ⅱ", "Ⅰ"};
	
    public static UIMedalDetail Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject inst = Common.GenerateResource("UI/Tips/UIMedalDetail");
                Common.AddToUI(inst);
                instance = inst.GetComponent<UIMedalDetail>();
            }
            return instance;
        }
    }

    public void OnDestroy()
    {
        instance = null;
    }

    public void Awake()
    {
        UIEventListener.Get(close.gameObject).onClick = delegate (GameObject go) {
           gameObject.SetActive(false);
        };
    }

    public void Show(Table.Honor data)
    {
        if (data == null)
        {
            return;
        }

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        medal.spriteName = data.Icon;
        if (label != null)
        {
            label.text = data.Name;
        }
        desc.text = data.DES1;
        // Regex.Unescape turns escape sequences such as \n written in DES2 into the characters
        // they stand for.
        desc1.text =Regex.Unescape(data.DES2);

        // Only type 5 honors show progress, and label must be set for them. The calls below hide
        // these widgets for any other type and hide add when its value is not positive.
        if (data.Type == 5)
        {
            add.text = data.add.ToString();
            progress.text = string.Format("{0}/{1}", data.currentLevel, data.currentLevelTotal);
            bar.value = data.progress;
            label.text = data.Name + levelRoma[data.level];
        }
        add.gameObject.SetActive(data.Type == 5 && data.add > 0);
        progress.gameObject.SetActive(data.Type == 5);
        bar.gameObject.SetActive(data.Type == 5);
    }
}
