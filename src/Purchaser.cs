/*
 * A lazily created single instance asks the store to buy a product and unlocks the given skin only
 * when the answer is paid.
 */
using UnityEngine.Purchasing;

public class Purchaser
{
    private static Purchaser _instance;

    public static Purchaser Instance
    {
        get { return _instance ?? (_instance = new Purchaser()); }
    }

    public void BuyProductID(string productId, Skin skin)
    {
        Store.Purchase(productId, paid =>
        {
            if (paid)
            {
                skin.UnlockFromOutside();
            }
        });
    }
}
