/*
 * Holds inspector-assigned UI references and label strings for one building's info window.
 * SetWindow fills every field of the window in a single call.
 */
using UnityEngine;
using UnityEngine.UI;
using Upgrades;

[System.Serializable]
public class BuildingDescription
{
    [SerializeField] private Text _nameText;
    [SerializeField] private Text _levelText;
    [SerializeField] private Text _descriptionText;
    [SerializeField] private Text _valueText;
    [SerializeField] private Text _nextValueText;
    [SerializeField] private Text _costText;
    [SerializeField] private Image _buildingImage;
    [SerializeField] private Image _animalImage;
    [SerializeField] private Sprite _animalSprite;
    [SerializeField] private string _name = "Building name";
    [SerializeField] private string _level = "Current level: ";
    [SerializeField] private string _description = "Description";
    /// <summary>
    /// This is a standard numeric format string, so "F2" renders 3.14159 as "3.14".
    /// </summary>
    [SerializeField] private string _floatAccuracy = "F2";

    /// <summary>
    /// The level label is the prefix plus the number, so level 3 shows "Current level: 3". The
    /// animal image always gets the serialized sprite, whatever the arguments are. The cost is
    /// shown as a plain integer.
    /// </summary>
    public void SetWindow(int level, float currentValue, float nextValue, int cost, Sprite buildingSprite)
    {
        _nameText.text = _name;
        _levelText.text = _level + level.ToString();
        _descriptionText.text = _description;
        _valueText.text = currentValue.ToString(_floatAccuracy);
        _nextValueText.text = "Next value: " + nextValue.ToString(_floatAccuracy);
        _costText.text = cost.ToString();
        _buildingImage.sprite = buildingSprite;
        _animalImage.sprite = _animalSprite;
    }
}
