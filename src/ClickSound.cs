/*
 * Exposes eight parameterless public click and selection handlers; as written, calling any of them
 * has no effect.
 */
using UnityEngine;

public class ClickSound : MonoBehaviour 
{
    public void Click_Default()
    {
    }
    public void Click_Add()
    {
    }
    public void Click_Confirm()
    {
    }
    public void Click_Cancel()
    {
    }
    public void Click_GameStart()
    {
    }
    public void Click_Login()
    {
    }
    public void Menu_Select()
    {
    }
    public void Part_Select()
    {
    }
}
