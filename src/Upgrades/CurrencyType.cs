/*
 * Currency kinds: Money comes from Food pickups, and Special is for named special currencies.
 */
namespace Upgrades
{
    public enum CurrencyType
    {
        Money = 0,
        Special,
    }
}
