// Stand-in for the app store's billing service that the game's in-app purchases (WelleNexIAP) go through. A store is not
// rebuilt: this one answers unpaid, with no price, refusing every purchase and finding nothing to restore.
namespace Billing
{
	// What the game asks the store.
	public interface IStore
	{
		// The product's localised price, or null when the store gives none.
		string PriceLabel(string product);
		// True when the store took the payment.
		bool Purchase(string product);
		// The products this account has bought.
		string[] Restore();
	}

	public class Store : IStore
	{
		public string PriceLabel(string product) { return null; }
		public bool Purchase(string product) { return false; }
		public string[] Restore() { return new string[0]; }
	}
}
