/*
 * Shows only the window at the given index and hides all others; an index outside the list hides
 * every window.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupWindowManager : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> _windows = new List<GameObject>();

    public void ActivateWindowOfIndex(int index)
    {
        for (int a = 0; a < _windows.Count; a++)
        {
            _windows[a].SetActive(a == index);
        }
    }
}
