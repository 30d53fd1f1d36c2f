/*
 * Runs one upgradable building. On start it loads its saved BuildingInfo and shows the matching
 * sprite and level label. Clicking the building opens popup window 0, fills the description with
 * the current and next curve values, and binds the upgrade button to this building's BuyUpgrade. A
 * purchase checks money and the level cap of 25, plays a success or failure sound, charges the
 * cost, raises level, cost and ability value, saves, refreshes the display, counts toward an
 * upgrade achievement and refreshes the description.
 */
using UnityEngine;
using Upgrades;

public class Building : MonoBehaviour
{
    [SerializeField]
    private string          _uniqueName         = string.Empty;
    [SerializeField]
    private BuildingInfo    _buildingInfo       = new BuildingInfo();
    [SerializeField]
    private AnimationCurve  _valuesCurve        = new AnimationCurve();
    [SerializeField]
    private UnityEngine.UI.Button _upgradeButton;
    [SerializeField]
    private UnityEngine.UI.Image _buildingRenderer;
    [SerializeField]
    private UnityEngine.UI.Text _levelDisplay;
    [SerializeField]
    private BuildingDescription _description    = new BuildingDescription();
    [SerializeField]
    private Color               _currentBuildingColor 
                    = Color.white;
    [SerializeField]
    private Sprite _currentBuildingSprite;
    [SerializeField]
    private PopupWindowManager _windowManager;
    [SerializeField]
    private OneShotSound        _soundToPlay;

    public string Name { get { return _uniqueName; } }

    private void Start ()
    {
        LoadValues();

        UpdateStatus();
    }

    public void BuyUpgrade()
    {
        // The sound uses the same test as the guard below, so a refused purchase still plays the
        // failure sound before it returns.
        PlayBuySound((_buildingInfo.CurrentCost <= Wallet.GetWalletContent(
            CurrencyType.Money) && _buildingInfo.Level < 25));

        if (_buildingInfo.CurrentCost > Wallet.GetWalletContent(
                CurrencyType.Money) || _buildingInfo.Level >= 25)
        {
            return;
        }

        Wallet.AddOrRemoveCurrency(CurrencyType.Money, 
           -_buildingInfo.CurrentCost);

        // IncrementLevel must run before SaveValues so that the save sees the raised level and
        // cost.
        IncrementLevel();

        SaveValues();

        UpdateStatus();
        
        AchievementEarnUpgrades();

        _description.SetWindow(_buildingInfo.Level,
            _valuesCurve.Evaluate(_buildingInfo.Level),
            _valuesCurve.Evaluate(_buildingInfo.Level + 1),
            _buildingInfo.CurrentCost, _currentBuildingSprite);
    }

    private void ThrowException(string textToDisplay)
    {
        Debug.Log(textToDisplay);
    }

    private void IncrementLevel()
    {
        // Cost grows by a fixed CostDifference per level, while the ability value is re-read from
        // the curve at the new level; going from level 3 to 4 sets Value to the curve at 4.
        _buildingInfo.CurrentCost += _buildingInfo.CostDifference;

        _buildingInfo.Level++;

        _buildingInfo.Ability.Value = _valuesCurve.Evaluate(_buildingInfo.Level);
    }

    private void UpdateStatus()
    {
        // Integer division groups levels in threes: levels 1-3 load building_0, 4-6 load
        // building_1, and level 25 loads building_8, from a Resources folder named after
        // _uniqueName.
        _currentBuildingSprite = Resources.Load<Sprite>(_uniqueName + 
                "/building_" +
                (_buildingInfo.Level - 1) / 3);

        _buildingRenderer.sprite = _currentBuildingSprite;

        _buildingRenderer.color = _currentBuildingColor;

        _levelDisplay.text = "Lvl. " + _buildingInfo.Level.ToString();

    }

    private void LoadValues()
    {
        _buildingInfo.LoadValuesUp();
    }

    private void SaveValues()
    {
        _buildingInfo.SaveValuesUp();
    }

    private void AchievementEarnUpgrades()
    {
        // The counter lives in PlayerPrefs and is shared by every building; GetInt returns 0 for a
        // missing key, so the first upgrade stores 1.
        PlayerPrefs.SetInt("UPGRADES_TOTAL",
            PlayerPrefs.GetInt("UPGRADES_TOTAL") + 1);
    
        // From the 30th upgrade on, this check passes on every purchase, so the unlock call
        // repeats each time.
        if (PlayerPrefs.GetInt("UPGRADES_TOTAL") >= 30)
        {
            new Achievements.AchievementInfo("U want sum Upgrades?", "Buy 30 Upgrades In Total",
                "UPGRADES_30", "YOUR_ACHIEVEMENT_ID_08").UnlockAchievement();
        }
    }

    public void PlayBuySound(bool good)
    {
        if (good)
        {
            // Integer Random.Range excludes its upper bound, so a success plays one of indices 1
            // to 4, and index 5 is kept for the failure sound.
            _soundToPlay.PlaySoundOfIndex(UnityEngine.Random.Range(1, 5));
        }
        else
        {
            _soundToPlay.PlaySoundOfIndex(5);
        }
    }

    public void BuildingClicked()
    {
        _windowManager.ActivateWindowOfIndex(0);

        _description.SetWindow(_buildingInfo.Level,
            _valuesCurve.Evaluate(_buildingInfo.Level),
            _valuesCurve.Evaluate(_buildingInfo.Level + 1), 
            _buildingInfo.CurrentCost, _currentBuildingSprite);

        // Clearing first leaves only this building's BuyUpgrade bound; without it, one click would
        // also fire the listeners added by earlier clicks.
        _upgradeButton.onClick.RemoveAllListeners();

        _upgradeButton.onClick.AddListener(BuyUpgrade);
    }
}
