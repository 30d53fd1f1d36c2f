/*
 * Shows the runner's remaining lives as text such as 2/3 and as an image fill fraction. Init reads
 * the maximum from the runner's LifeCount ability, starts full and subscribes to LifeDecremented.
 * Each event subtracts its amount, clamped at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Upgrades;

public class LifeCounter : MonoBehaviour 
{    
    [SerializeField]
    private Image   _imageFeedback;
    [SerializeField]
    private Text    _textFeedback;        

    public int LifeCount { get { return _lifeCount; } }

    private int _lifeCountMax;
    private int _lifeCount;

    public void Init(Runner runner)
    {
        _lifeCountMax = (int) runner.GetPropertyValueOfType(
                PlayerAbility.LifeCount);

        _lifeCount = _lifeCountMax;

        _textFeedback.text = _lifeCount.ToString() + "/" +
            _lifeCountMax.ToString();

        // The float cast avoids integer division, so 2 of 3 lives gives a fill of 0.667 rather
        // than 0.
        _imageFeedback.fillAmount = (float)_lifeCount / _lifeCountMax;

        runner.LifeDecremented += OnLifeDecremented;
    }

    private void OnLifeDecremented(int amount)
    {

        _lifeCount -= amount;
        
        if (_lifeCount < 0)
        {
            _lifeCount = 0;
        }

        _textFeedback.text = _lifeCount.ToString() + "/" + 
            _lifeCountMax.ToString();

        _imageFeedback.fillAmount = (float)_lifeCount / _lifeCountMax;
	}
}
