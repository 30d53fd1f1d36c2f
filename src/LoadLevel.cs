/*
 * When ButtonClicked runs, starts an asynchronous load of the scene in _levelName, Game by
 * default, passing the loading image along.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadLevel : MonoBehaviour
{
    [SerializeField]
    private string _levelName = "Game";
    [SerializeField]
    private Image _loadingImage;

    public void ButtonClicked()
    {
        StartCoroutine(Functions.LoadSceneAsync(_levelName, _loadingImage));
    }
}
