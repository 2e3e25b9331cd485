/*
 * Finds the object named Back in Awake and, while this component is enabled, plays CloseSound
 * whenever that object's UIButton is clicked.
 */
using UnityEngine;

public class MenuSound : MonoBehaviour 
{
    GameObject MenuButton;
    UIButton button;
    public string CloseSound = "UI_Menu_Close";

    void Awake()
    {
        MenuButton = GameObject.Find("Back");
        if (MenuButton != null)
        {
            button = MenuButton.GetComponent<UIButton>();
        }
    }

	void Start () 
    {
        
	}

    void OnEnable()
    {
        if (button != null)
        {
            EventDelegate.Add(button.onClick, MenuClose);
        }
    }

    void OnDisable()
    {
        // Removing on disable pairs with the add in OnEnable, so repeated enable cycles do not
        // stack handlers.
        if (button != null)
        {
            EventDelegate.Remove(button.onClick, MenuClose);
        }
    }

    void MenuClose()
    {
        AudioManager.Instance.PlaySound(CloseSound, this.gameObject);
    }
}
