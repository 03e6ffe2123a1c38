using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stack of menus: going to a menu hides the current one, going back shows the previous one.
/// </summary>
public class MenuNavigation : MonoBehaviour
{
    public static MenuNavigation Instance { get; private set; }

    public GameObject startMenu;

    private readonly Stack<GameObject> menus = new Stack<GameObject>();

    void Awake()
    {
        Instance = this;

        if (startMenu != null)
        {
            NavigateTo(startMenu);
        }
    }

    public void NavigateTo(GameObject menu)
    {
        if (menus.Count > 0)
        {
            menus.Peek().SetActive(false);
        }

        menus.Push(menu);
        menu.SetActive(true);
    }

    /// <summary>
    /// The first menu is never left.
    /// </summary>
    public void NavigateBack()
    {
        if (menus.Count > 1)
        {
            menus.Pop().SetActive(false);
            menus.Peek().SetActive(true);
        }
    }
}
