/// <summary>
/// Holds one store product's identifier, title and price, fixed by the constructor and read through
/// getters; ToString writes them as identifier, quoted title, then price.
/// </summary>
[System.Serializable]
public class IAPProduct {
	protected string _identifier;
	protected string _title;
	protected string _price;

	public IAPProduct(string identifier, string title, string price) {
		_identifier = identifier;
		_title = title;
		_price = price;
	}

	public string identifier {
		get { return _identifier; }
	}

	public string title {
		get { return _title; }
	}

	public string price {
		get { return _price; }
	}

	public override string ToString() {
		return _identifier + " \"" + _title + "\" " + _price;
	}
}
