/*
 * Confirms the skin shown in a ChooseSkin carousel. It pays for a locked skin first, stores the
 * skin's Number under the given PlayerPrefs key, and shows it in _image with a grow animation. It
 * then switches to the next carousel or, when none is set, starts level loading. RevertSkin
 * shrinks the image and returns to the current carousel; _resize blocks both methods while an
 * animation runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChosenSkin : MonoBehaviour 
{
    [SerializeField]
    private ChooseSkin _currentScript;
    [SerializeField]
    private ChooseSkin _nextScript;
    [SerializeField]
    private Image _image;
    [SerializeField]
    private LoadLevel _loadLevelScript;
    private Coroutine _resize;
    [SerializeField]
    private Vector3 _resizeScale = Vector3.one;

    void Awake()
    {
        _resize = null;
    }

    private IEnumerator Resize(int direction)
    {
        var sleepTime = new WaitForSeconds(1f / 60f);

        // Alpha rises by 1 before growing and falls by 1 after shrinking, so the image is visible
        // only while it is shown.
        if (direction == 1)
        {
            _image.color += new Color(0f, 0f, 0f, 1f) * direction;
        }

        // Twenty steps of _resizeScale/20 add or remove one full _resizeScale over about a third
        // of a second.
        var scaleTargetFade = _resizeScale * direction / 20f;

        for (int a = 0; a < 20; a++)
        {
            _image.rectTransform.localScale += scaleTargetFade;
            yield return sleepTime;
        }

        if (direction == -1)
        {
            _image.color += new Color(0f, 0f, 0f, 1f) * direction;
        }

        _resize = null;
    }

    public void ChooseSkin(string playerPrefsName)
    {
        if (_resize != null) return;

        var skin = _currentScript.Current;

        if (!skin.Unlocked)
        {
            // A failed wallet payment or a microtransaction hand-off returns false, so nothing is
            // stored until the skin is paid for.
            if (!skin.UnlockSkin(_currentScript.CurrentImage))
            {
                return;
            }
        }

        PlayerPrefs.SetInt(playerPrefsName, skin.Number);

        _currentScript.UpdateVisibleImages();

        _image.sprite = skin.Image;

        _resize = StartCoroutine(Resize(1));
        
        if (_nextScript == null)
        {
            _loadLevelScript.ButtonClicked();
            return;
        }

        _currentScript.gameObject.SetActive(false);

        _nextScript.gameObject.SetActive(true);
    }

    public void RevertSkin()
    {
        if (_resize != null) return;

        _resize = StartCoroutine(Resize(-1));

        _currentScript.gameObject.SetActive(true);

        _nextScript.gameObject.SetActive(false);
    }
}
