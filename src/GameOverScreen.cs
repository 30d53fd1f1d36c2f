/*
 * Fills the game-over panel with the money the runner carried and the distance in metres each time
 * the panel is enabled, so it reflects the run just ended.
 */
using UnityEngine;
using UnityEngine.UI;
using Upgrades;

public class GameOverScreen : MonoBehaviour 
{
    [SerializeField]
    private Text            _cookieText;
    [SerializeField]
    private Text            _distanceText;
    [SerializeField]
    private GameManager     _manager;
    [SerializeField]
    private Runner          _runner;

    private int             _startCookies;

    private void Start()
    {
        _startCookies = (int)Wallet.GetWalletContent(CurrencyType.Money);
    }

    private void OnEnable()
    {
        _cookieText.text
            = _runner.CarriedMoney.ToString();

        _distanceText.text
            = _manager.Distance.ToString() + " m";
    }
}
