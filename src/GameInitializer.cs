using AndroidDeviceManager;
using UnityEngine;
using Upgrades;

/// <summary>
/// The game's start, in MainMenu: loads the wallet and reads the device before anything uses them.
/// </summary>
public class GameInitializer : MonoBehaviour
{
    private void Awake()
    {
        Wallet.LoadWallet();
        DeviceManager.InitializeAction();
    }
}
