/*
 * Drives a three-slot skin carousel. Skin holds one skin's price, currency and unlock flag,
 * persisted in PlayerPrefs. ChooseSkin shows the previous, current and next skins in
 * _images[0..2]; slot 1 is what Current and CurrentImage return. Start loads the unlock flags,
 * points the slots at the last, first and second skins, and records slot positions and scales.
 * Scroll rotates the slot images, fades the outgoing one out and a new prefab copy in, shifts the
 * visible indices with wrap-around, and slides the moved images while the buttons stay disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Upgrades;

[System.Serializable]
public class Skin
{
    [SerializeField]
    private int _number;
    [SerializeField]
    private Sprite _image;
    [SerializeField]
    private string _uniqueName = "NAME";
    [SerializeField]
    private CurrencyType _type;
    [SerializeField]
    private string _specialName = string.Empty;
    [SerializeField]
    private bool _isMicroTransaction;
    [SerializeField]
    private float _cost;
    [SerializeField]
    private bool _unlocked;
    

    private Image _lastSetImage;

    public int Number { get { return _number; } }

    public Sprite Image { get { return _image; } }

    public bool Unlocked { get { return _unlocked; } }

    public CurrencyType Type { get { return _type; } }

    public float Cost { get { return _cost; } }

    public string UniqueName { get { return _uniqueName; } }

    public string SpecialName { get { return _specialName; } }

    public bool IsMicroTransaction { get { return _isMicroTransaction; } }

    public void LoadValue()
    {
        if (!_unlocked)
        {
            // A flag already set true in the Inspector is kept; otherwise a stored 1 under name +
            // "_SKIN" marks the skin unlocked.
            _unlocked = PlayerPrefs.GetInt(_uniqueName + "_SKIN") == 1;
        }
    }

    public bool UnlockSkin(Image unlockedImage)
    {
        // Kept so that UnlockFromOutside can tint the right image when a purchase through
        // Purchaser completes later.
        _lastSetImage = unlockedImage;

        if (!_isMicroTransaction)
        {
            // A wallet-paid skin needs at least Cost of its currency, including its special name
            // for special currencies; if the wallet holds less, nothing changes and false is
            // returned.
            if (Wallet.GetWalletContent(_type, _specialName) < _cost)
            {
                return false;
            }

            Unlocking(unlockedImage);

            return true;
        }
        else
        {
            UnlockByMicroTransaction();

            // Returns false because the purchase is handed to Purchaser; the unlock only happens
            // later through UnlockFromOutside.
            return false;
        }        
    }

    public void UnlockFromOutside()
    {
        Unlocking(_lastSetImage);
    }

    private void Unlocking(Image unlockedImage)
    {
        _unlocked = true;

        unlockedImage.color = Color.white;

        Debug.Log(_uniqueName);
       
        PlayerPrefs.SetInt(_uniqueName + "_SKIN", 1);
        
        // Negating and casting to int truncates the cost, so a cost of 2.7 removes 2.
        Wallet.AddOrRemoveCurrency(_type, 
            (int)-_cost, _specialName);
    }

    private void UnlockByMicroTransaction()
    {
        Purchaser.Instance.BuyProductID(_uniqueName, this);
    }

}

public class ChooseSkin : MonoBehaviour 
{
    [SerializeField]
    private List<Image> _images         = new List<Image>();
    [SerializeField]
    private Button[] _scrollButtons     = new Button[2];
    [SerializeField]
    private Button[] _actionButtons     = new Button[2];
    [SerializeField]
    private RectTransform _parentCanvas;
    [SerializeField]
    private Text _costText;
    [SerializeField]
    private Image _borderSkinPrefab;
    [SerializeField]
    private List<Skin> _skinsAvailable = new List<Skin>();

    /// <summary>
    /// Holds three indices into _skinsAvailable, one for each slot 0, 1 and 2; index 1 is the
    /// selected skin.
    /// </summary>
    private List<int> _imagesVisible;

    /// <summary>
    /// These are the resting world positions (with z forced to 0) and scales of the three slots,
    /// captured again before each scroll.
    /// </summary>
    private Vector3[] _imagePositions   = new Vector3[3];
    private Vector3[] _imageScales      = new Vector3[3];

    private Coroutine _colorIn, _colorOut;

    public Skin Current
    {
        get { return _skinsAvailable[_imagesVisible[1]]; }
    }

    public Image CurrentImage
    {
        get { return _images[1]; }
    }

    void Start ()
    {
        _colorIn    = null;
        _colorOut   = null;
        LoadSkins();
        SetVisibleSkins();
    }

    private IEnumerator FadeImage(Image image, float direction, Coroutine thisCoroutine)
    {
        var sleepTime = new WaitForSeconds(1f / 60f);

        // Twenty steps of 0.05 alpha change alpha by 1 in total over about a third of a second;
        // with direction -1 the image fades out and is then destroyed.
        var fade = new Color(0f, 0f, 0f, 0.05f) * direction;

        for (int a = 0; a < 20; a++)
        {
            image.color += fade;
            yield return sleepTime;
        }

        if (direction == -1f)
        {
            Destroy(image.gameObject);
        }

        thisCoroutine = null;

        yield return null;
    }

    private IEnumerator ScrollingBackground(int imageID)
    {
        var sleepTime = new WaitForSeconds(1f / 120f);

        float time = 0.5f;

        // The delta is doubled so that applying it per second over the 0.5 s loop covers the full
        // distance; the exact final position and scale are set afterwards to cancel frame-time
        // overshoot.
        var targetPositionFade = (_imagePositions[imageID] - _images[imageID].rectTransform.position) * 2f;
        var targetScaleFade = (_imageScales[imageID] - _images[imageID].rectTransform.localScale) * 2f;

        Vector3 finalPosition = _images[imageID].rectTransform.position + targetPositionFade / 2f;
        Vector3 finalScale = _images[imageID].rectTransform.localScale + targetScaleFade / 2f;

        // Pushes the image 0.5 back on z while it slides; the final assignment restores the
        // captured slot z of 0.
        _images[imageID].rectTransform.position -= Vector3.forward * 0.5f;

        while (time > 0f)
        {
            _images[imageID].rectTransform.position += targetPositionFade * Time.deltaTime;

            _images[imageID].rectTransform.localScale += targetScaleFade * Time.deltaTime;

            time -= Time.deltaTime;            

            yield return null;
        }

        _images[imageID].rectTransform.position     = finalPosition;
        _images[imageID].rectTransform.localScale   = finalScale;
        
        // Re-enables the buttons that Scroll disabled; two of these coroutines run per scroll, and
        // the first one to finish turns the buttons back on.
        for (int a = 0; a < 2; a++)
        {
            _scrollButtons[a].interactable = true;
            _actionButtons[a].interactable = true;
        }

        yield return null;
    }

    public void UpdateVisibleImages()
    {
        for (int a = 0; a < 3; a++)
        {
            _images[a].sprite = _skinsAvailable[_imagesVisible[a]].Image;

            // Locked skins are dimmed to 0.2 gray with their alpha kept; unlocked images keep
            // whatever color they already have.
            if (!_skinsAvailable[_imagesVisible[a]].Unlocked)
            {
                _images[a].color = new Color(0.2f, 0.2f, 0.2f,
                        _images[a].color.a);
            }
        }

        if (_skinsAvailable[_imagesVisible[1]].Unlocked)
        {
            _costText.text = "UNLOCKED!";
        }
        else
        {
            _costText.text = string.Empty;

            if (_skinsAvailable[_imagesVisible[1]].IsMicroTransaction)
            {
                _costText.text = "0.99$";
            }
            else
            {
                // A special currency shows owned/cost, such as 3/10 SPECIALS, while money shows
                // only the cost, such as 500 COOKIES.
                if (_skinsAvailable[_imagesVisible[1]].Type
                        == CurrencyType.Special)
                {
                    _costText.text 
                        += Wallet.GetWalletContent
                            (_skinsAvailable[_imagesVisible[1]].Type, 
                              _skinsAvailable[_imagesVisible[1]].SpecialName)
                                .ToString() + "/";
                }

                _costText.text += _skinsAvailable[_imagesVisible[1]].Cost.ToString()
                    + (_skinsAvailable[_imagesVisible[1]].Type == CurrencyType.Money
                        ? " COOKIES" : " SPECIALS");
            }
        }
    }

    private void LoadSkins()
    {
        for (int a = 0; a < _skinsAvailable.Count; a++)
        {
            _skinsAvailable[a].LoadValue();
        }
    }

    private void SetVisibleSkins()
    {
        _imagesVisible = new List<int>();
        // The carousel starts centred on skin 0, with the last skin on the left so the order wraps
        // around.
        _imagesVisible.Add(_skinsAvailable.Count - 1);
        _imagesVisible.Add(0);
        _imagesVisible.Add(1);

        SetPositions();

        UpdateVisibleImages();
    }

    private void SetPositions()
    {
        for (int a = 0; a < 3; a++)
        {
            _imagePositions[a] = _images[a].rectTransform.position;
            _imagePositions[a].z = 0f;
            _imageScales[a] = _images[a].rectTransform.localScale;
        }
    }

    private void SetImages(int move = 0)
    {
        for (int a = 0; a < 3; a++)
        {
            _imagesVisible[a] += move;
            // The wrap handles a single step: with 5 skins, -1 becomes 4 and 5 becomes 0.
            _imagesVisible[a] = _imagesVisible[a] < 0 ? _skinsAvailable.Count - 1 : (_imagesVisible[a] > _skinsAvailable.Count - 1 ? 0 : _imagesVisible[a]);
        }
    }

    public void Scroll(int direction)
    {
        // Only 0 and 2 are valid: 0 drops the left image and advances to the next skin, while 2
        // drops the right image and goes back one.
        if (direction != 0 && direction != 2)
        {
            return;
        }

        for (int a = 0; a < 2; a++)
        {
            _scrollButtons[a].interactable = false;
            _actionButtons[a].interactable = false;
        }

        // Slot positions are captured before the references are rotated below, so the slide
        // targets are the resting slots.
        SetPositions();

        _colorOut = StartCoroutine(FadeImage(_images[direction], -1f, _colorOut));

        // The new image spawns at the opposite slot, 10 units forward on z, with slot 0's scale,
        // and then fades in.
        var toSpawn = Instantiate(_borderSkinPrefab, _imagePositions[Mathf.Abs(direction - 2)]
                + Vector3.forward * 10f, Quaternion.identity);

        toSpawn.rectTransform.SetParent(_parentCanvas.transform.GetChild(0));

        toSpawn.rectTransform.localScale = _imageScales[0];

        // For direction 0 the middle image moves to slot 0, the right image to the middle and the
        // new image to slot 2; direction 2 mirrors this.
        _images[direction] = _images[1];

        _images[1] = _images[Mathf.Abs(direction - 2)];

        _images[Mathf.Abs(direction - 2)] = toSpawn;

        _colorIn = StartCoroutine(FadeImage(_images[Mathf.Abs(direction - 2)], 1f, _colorIn));

        // The shift is -(direction - 1), which is +1 for direction 0 and -1 for direction 2,
        // keeping the indices in step with the rotated images.
        SetImages(-(direction - 1));

        UpdateVisibleImages();

        // Only the two images that changed slots slide; the new image stays where it spawned.
        StartCoroutine(ScrollingBackground(direction));

        StartCoroutine(ScrollingBackground(1));
    }
}
