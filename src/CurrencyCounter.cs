/*
 * Shows the wallet's money balance in a text label, refreshed every frame; for any other currency
 * type the label is left untouched.
 */
using UnityEngine;
using UnityEngine.UI;
using Upgrades;

public class CurrencyCounter : MonoBehaviour 
{
    [SerializeField]
    private Text _counterText;
    [SerializeField]
    private CurrencyType _currencyType;

    private void Update()
    {
        UpdateText();
    }

    private void UpdateText()
    {
        if (_currencyType == CurrencyType.Money)
        {
            _counterText.text = Wallet.GetWalletContent(_currencyType).ToString();
        }
    }
}
