/// <summary>
/// A store row that keeps its IAPProduct and shows its title and price.
/// </summary>
[System.Serializable]
public class LightningStoreCell : OverlayLabeledButtonCell {
	protected IAPProduct _product;

	public IAPProduct product {
		get { return _product; }
	}

	public LightningStoreCell Product(IAPProduct p) {
		_product = p;
		LabelText(p.title + "  " + p.price);
		return this;
	}
}
