// Stand-in for the app store's billing, not a store: no billing service is reached, and every
// purchase answers unpaid.
namespace Billing
{
    public class Store
    {
        /// <summary>The store the game asks.</summary>
        public static Store Instance = new Store();

        /// <summary>True when the product was paid for; here never.</summary>
        public virtual bool Purchase(string productId)
        {
            return false;
        }
    }
}
