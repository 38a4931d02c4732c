/*
 * Lists purchasable lightning packs, using the products field as a three-way state: null means not
 * loaded yet, an empty list means loading failed, and any other list is shown as cells. Prepare
 * starts the load when products is null. The success and error handlers both set products and then
 * call Reload, so the next Prepare takes the matching branch. A click checks the lightning limit
 * before starting a purchase and keeps the cell highlighted until it succeeds or fails.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using CompilerGenerated;

[System.Serializable]
public class LightningStoreOverlay : OverlayBase {
	protected Boo.Lang.List<IAPProduct> products;

	public LightningStoreOverlay() {
	}

	public override void Prepare() {
		// Payment availability is checked first, so no product load starts while purchases are
		// disabled.
		if (!MenuMonoBehaviour.GetInAppPurchase().canMakePayments) {
			add(make_text(I18NModule._("In App Purchase is currently disabled.\nPlease check your device settings.")));
		} else if (products == null) {
			add(make_text(I18NModule._("Loading Products...")));
			load_products();
		} else if (products.Count == 0) {
			add(make_text(I18NModule._("Loading products failure.")));
		} else {
			add(make_label(I18NModule._("Get more lightning:")));
			foreach (IAPProduct product in products) {
				add(make<LightningStoreCell>().Product(product).ClickHandler(StoreCellClickAdapter.Adapt(new StoreCellClickCallback(cell_click_handler))));
			}
		}
		footer(make_close());
	}

	/// <summary>
	/// Detaches the pending product-load callbacks when the overlay is destroyed.
	/// </summary>
	public void OnDestroy() {
		MenuMonoBehaviour.GetInAppPurchase().ClearLoadProductsCallbacks();
	}

	public Boo.Lang.List product_ids() {
		// Keeps master products whose version_limit is not truthy, or whose limit is at or above
		// App.clientVersion in CompareTo order, then maps each one to its product_id in
		// masterProducts order.
		return new Boo.Lang.List(Boo.Lang.Builtins.map(GameEnv.masterProducts.Collect(ProductFilterAdapter.Adapt(new ProductFilter((Boo.Lang.Hash e) => {
			if (!RuntimeServices.ToBool(e["version_limit"])) {
				return true;
			}
			return App.clientVersion.CompareTo(e["version_limit"]) <= 0;
		}))), (Boo.Lang.ICallable)new ProductIdSelector((Boo.Lang.Hash e) => {
			return e["product_id"];
		})));
	}

	public void load_products() {
		MenuMonoBehaviour.GetInAppPurchase().LoadProducts(product_ids(), new ProductListCallback(product_list_received_handler), new MessageCallback(product_list_received_error_handler));
	}

	public void product_list_received_handler(Boo.Lang.List<IAPProduct> result) {
		Boo.Lang.List ids = product_ids();
		// Sorts the received products into the order of product_ids() by index difference; an
		// identifier missing from that list has index -1 and sorts first.
		products = result.Sort(ProductComparisonAdapter.Adapt(new ProductComparison((IAPProduct l, IAPProduct r) => {
			return checked(ids.IndexOf(l.identifier) - ids.IndexOf(r.identifier));
		})));

		int i = 0;
		foreach (IAPProduct product in products) {
			Utils.puts("Product[" + i + "]: " + product);
			i++;
		}

		Reload(true);
	}

	public void product_list_received_error_handler(string s) {
		MenuMonoBehaviour.PresentMessage(s);
		// Shows the error text and stores an empty list, which Prepare reports as a loading
		// failure instead of loading again.
		products = new Boo.Lang.List<IAPProduct>();
		Reload(true);
	}

	public void cell_click_handler(LightningStoreCell cell) {
		string identifier = cell.product.identifier;

		int limit = GameEnv.const_int("lightning_limit", 300);
		foreach (object item in GameEnv.masterProducts) {
			object value = item;
			if (!(value is Boo.Lang.Hash)) {
				value = RuntimeServices.Coerce(value, typeof(Boo.Lang.Hash));
			}
			Boo.Lang.Hash e = (Boo.Lang.Hash)value;
			// A purchase is refused when it would take the total past the limit; e.g. with limit
			// 300, 280 held and a 30-lightning pack, 310 > 300 shows the message and returns.
			if (RuntimeServices.EqualityOperator(e["product_id"], identifier) && checked(Player.lightning + RuntimeServices.UnboxInt32(e["lightning"])) > limit) {
				MenuMonoBehaviour.PresentMessage(I18NModule._("You can't have more than %0 lightnings.", new object[] { limit.ToString() }));
				return;
			}
		}

		// The highlight ends when the purchase does not succeed; a successful purchase closes the
		// overlay instead.
		StartHighlight(cell, true);
		PressHandler success = new PressHandler((bool succeeded) => {
			if (succeeded) {
				Close();
			} else {
				EndHighlight(true);
			}
		});
		// An error shows its message and also ends the highlight.
		MessageCallback failure = new MessageCallback((string s) => {
			MenuMonoBehaviour.PresentMessage(s);
			EndHighlight(true);
		});
		MenuMonoBehaviour.GetInAppPurchase().Purchase(cell.product.identifier, success, failure);
	}
}
