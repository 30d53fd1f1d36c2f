/*
 * Keeps the runner's lives and carried money for one round. Awake reloads each property from
 * PlayerPrefs and takes the LifeCount value as both the maximum and the starting lives.
 * DecrementLife lowers the lives, clamps them at zero and raises LifeDecremented with the amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Upgrades;

public class Runner : MonoBehaviour
{
    public event Action<int> LifeDecremented;

    [SerializeField]
    private List<PlayerProperty> _properties = new List<PlayerProperty>();

    private List<Collectible> _activeCollectibles = new List<Collectible>();

    private int _lifeCountMax;
    private int _lifeCount;
    private int _carriedMoney;

    public float LifePercent { get { return (float)_lifeCount / _lifeCountMax; } }

    public int CarriedMoney { get { return _carriedMoney; } set { _carriedMoney = value; } }

    private void Awake()
    {
        // The shop's buildings save the upgraded values under the same PlayerPrefs names.
        for (int a = 0; a < _properties.Count; a++)
        {
            _properties[a].GetValueByPlayerPrefs();
        }

        // The cast drops any fraction, so a value of 3.7 gives 3 lives; with no LifeCount property
        // the value is 0.
        _lifeCountMax = (int)GetPropertyValueOfType(PlayerAbility.LifeCount);

        _lifeCount = _lifeCountMax;
    }

    public float GetPropertyValueOfType(PlayerAbility ability)
    {
        var property = _properties.FirstOrDefault(a => a.Ability == ability);

        return property == null ? 0f : property.Value;
    }

    public void DecrementLife(int amount)
    {
        _lifeCount -= amount;

        if (_lifeCount < 0)
        {
            _lifeCount = 0;
        }

        // The event carries the amount asked for, and it is raised even when lives were already at
        // 0 and nothing was taken.
        if (LifeDecremented != null)
            LifeDecremented(amount);
    }

    public void AddActiveCollectible(Collectible collectible)
    {
        _activeCollectibles.Add(collectible);
    }

    public void RemoveActiveCollectible(Collectible collectible)
    {
        _activeCollectibles.Remove(collectible);
    }
}
