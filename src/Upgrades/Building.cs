/*
 * Holds upgrade data for buildings, whose level, cost and ability value persist in PlayerPrefs
 * under keys built from the connected building's Name. Wallet is a static store of money and named
 * special currencies. LoadWallet must run before any getter or change, because the lists are null
 * until then. Each change is saved and then reloaded at once.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Upgrades
{
    [Serializable]
    public class PlayerProperty
    {
        [SerializeField] private PlayerAbility _ability;
        [SerializeField] private float _value;
        [SerializeField] private string _playerPrefsName;

        public PlayerProperty()
        {
            _ability = PlayerAbility.Carriage;
            _value = 0;
            _playerPrefsName = string.Empty;
        }

        public PlayerProperty(PlayerAbility ability, float value, string playerPrefsName)
        {
            _ability = ability;
            _value = value;
            _playerPrefsName = playerPrefsName;
        }

        public float Value { get { return _value; } set { _value = value; } }

        public PlayerAbility Ability { get { return _ability; } }

        public void GetValueByPlayerPrefs()
        {
            // PlayerPrefs returns 0 for a missing key, so any stored value of 0 or less falls back
            // to the current serialized value. A saved 0 therefore can never replace a non-zero
            // default.
            _value = PlayerPrefs.GetFloat(_playerPrefsName) <= 0 ? _value : PlayerPrefs.GetFloat(_playerPrefsName);
        }

        public void SetValueByPlayerPrefs()
        {
            PlayerPrefs.SetFloat(_playerPrefsName, _value);
            PlayerPrefs.Save();
        }
    }

    [Serializable]
    public class BuildingInfo
    {
        [SerializeField] private Building _connectedBuilding;
        [SerializeField] private int _currentCost;
        [SerializeField] private int _costDifference;
        [SerializeField] private int _level = 1;
        [SerializeField] private PlayerProperty _ability = new PlayerProperty();

        public int CurrentCost { get { return _currentCost; } set { _currentCost = value; } }

        public int CostDifference { get { return _costDifference; } }

        public int Level { get { return _level; } set { _level = value; } }

        public PlayerProperty Ability { get { return _ability; } set { _ability = value; } }

        /// <summary>
        /// Reads back the level, current cost and cost difference saved by SaveValuesUp. A missing
        /// or non-positive level becomes 1, and non-positive costs keep their inspector values.
        /// _connectedBuilding must be assigned, because every key starts with its Name.
        /// </summary>
        public void LoadValuesUp()
        {
            int temp_value = PlayerPrefs.GetInt(_connectedBuilding.Name + ".LEVEL");
            _level = temp_value <= 0 ? 1 : temp_value;

            temp_value = PlayerPrefs.GetInt(_connectedBuilding.Name + ".CURRENT_COST");
            _currentCost = temp_value <= 0 ? _currentCost : temp_value;

            temp_value = PlayerPrefs.GetInt(_connectedBuilding.Name + ".COST_DIFFERENCE");
            _costDifference = temp_value <= 0 ? _costDifference : temp_value;

            _ability.GetValueByPlayerPrefs();
        }

        public void SaveValuesUp()
        {
            PlayerPrefs.SetInt(_connectedBuilding.Name + ".LEVEL", _level);
            PlayerPrefs.SetInt(_connectedBuilding.Name + ".CURRENT_COST", _currentCost);
            PlayerPrefs.SetInt(_connectedBuilding.Name + ".COST_DIFFERENCE", _costDifference);

            _ability.SetValueByPlayerPrefs();
            PlayerPrefs.Save();
        }
    }

    [Serializable]
    public class BuildingFeedback
    {
        [SerializeField] private Building _connectedBuilding;
        [SerializeField] private System.Collections.Generic.List<Sprite> _buildingSprites = new System.Collections.Generic.List<Sprite>();

        /// <summary>
        /// Returns the list itself, so changes made by callers act on this object's sprites.
        /// </summary>
        public System.Collections.Generic.List<Sprite> BuildingSprites { get { return _buildingSprites; } }
    }

    [Serializable]
    public class SpecialCurrency
    {
        private string _name;
        private int _count;

        public SpecialCurrency(string name, int count = 0)
        {
            _name = name;
            _count = count;
        }

        public string Name { get { return _name; } }

        public int Count { get { return _count; } }

        public void AddSpecialCurrency(int amount)
        {
            _count += amount;
        }
    }

    public static class Wallet
    {
        private static readonly string[] _specialsAvailable = new string[]{
            "BACKGROUND1",
            "PLAYER1",
        };

        private static int _moneyCount;
        private static int _specialsCount;
        private static int _moneyCountInRun;
        private static int _specialsCountInRun;
        private static System.Collections.Generic.List<SpecialCurrency> _specials;
        private static System.Collections.Generic.List<SpecialCurrency> _specialsInRun;

        public static string[] SpecialsAvailable { get { return _specialsAvailable; } }

        public static void LoadWallet()
        {
            _moneyCount = PlayerPrefs.GetInt("MONEY_COUNT");
            _specialsCount = PlayerPrefs.GetInt("SPECIALS_COUNT");
            // Run counters are rebuilt empty on every load. Any call that reloads therefore resets
            // what was collected in the current run.
            _specialsInRun = new System.Collections.Generic.List<SpecialCurrency>();
            _specials = new System.Collections.Generic.List<SpecialCurrency>();

            for (int i = 0; i < _specialsAvailable.Length; i++)
            {
                // Each special's count is read from "SPECIALS_COUNT_" plus its name, and a missing
                // key gives 0. Both lists are filled in _specialsAvailable order, so index i
                // refers to the same currency in each.
                _specials.Add(new SpecialCurrency(_specialsAvailable[i], PlayerPrefs.GetInt("SPECIALS_COUNT_" + _specialsAvailable[i])));
                _specialsInRun.Add(new SpecialCurrency(_specialsAvailable[i]));
            }

            _moneyCountInRun = 0;
            _specialsCountInRun = 0;
        }

        public static void SaveWallet()
        {
            PlayerPrefs.SetInt("MONEY_COUNT", _moneyCount);

            for (int i = 0; i < _specialsAvailable.Length; i++)
            {
                // This relies on the shared index order set up in LoadWallet, pairing _specials[i]
                // with _specialsAvailable[i].
                PlayerPrefs.SetInt("SPECIALS_COUNT_" + _specialsAvailable[i], _specials[i].Count);
                PlayerPrefs.SetInt("SPECIALS_RUN_COUNT_" + _specialsAvailable[i], _specialsInRun[i].Count);
            }

            PlayerPrefs.Save();
        }

        public static float GetWalletContent(CurrencyType type, string specialName = "")
        {
            switch (type)
            {
                case CurrencyType.Money:
                    return _moneyCount;
                case CurrencyType.Special:
                    // The lookup matches specialName exactly against the names in
                    // SpecialsAvailable. Any other type falls through and returns 0.
                    return _specials.FirstOrDefault(a => a.Name == specialName).Count;
            }

            return 0;
        }

        public static float GetWalletRunContent(CurrencyType type, string specialName = "")
        {
            switch (type)
            {
                case CurrencyType.Money:
                    return _moneyCountInRun;
                case CurrencyType.Special:
                    return _specialsInRun.FirstOrDefault(a => a.Name == specialName).Count;
            }

            return 0;
        }

        /// <summary>
        /// A negative amount removes currency, and no lower bound is applied. Special amounts go to
        /// the persistent list, not to the run list.
        /// </summary>
        public static void AddOrRemoveCurrency(CurrencyType type, int amount, string specialName = "")
        {
            switch (type)
            {
                case CurrencyType.Money:
                    _moneyCount += amount;
                    break;
                case CurrencyType.Special:
                    _specials.FirstOrDefault(a => a.Name == specialName).AddSpecialCurrency(amount);
                    break;
            }

            // Saving then loading writes the new totals and rebuilds every list from PlayerPrefs.
            // As a side effect, the in-run money and special counters go back to 0.
            SaveWallet();
            LoadWallet();
        }
    }
}
