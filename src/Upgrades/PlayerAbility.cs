/*
 * The abilities a PlayerProperty can hold; Runner reads LifeCount for its lives.
 */
namespace Upgrades
{
    public enum PlayerAbility
    {
        Carriage,
        LifeCount,
    }
}
