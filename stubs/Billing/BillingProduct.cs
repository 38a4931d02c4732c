// Stand-in for a product record of the platform billing service (app store in-app purchases).
namespace Billing {
	public class BillingProduct {
		public string id;
		public string title;
		public string price;

		public BillingProduct(string id, string title, string price) {
			this.id = id;
			this.title = title;
			this.price = price;
		}
	}
}
