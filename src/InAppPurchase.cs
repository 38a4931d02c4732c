/*
 * Connects the lightning store to BillingStore: Update polls it each frame, LoadProducts turns its
 * found products into IAPProducts, and Purchase credits lightning and posts the purchase to the
 * server. LoadProducts and ClearLoadProductsCallbacks share load_id: each load keeps the id it
 * took, and its answers pass only while that id is still current, so just the latest load reports.
 */
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using Billing;
using CompilerGenerated;

[System.Serializable]
public class InAppPurchase : MonoBehaviour {
	// Bumped to drop a pending product answer.
	protected int load_id = 0;

	public bool canMakePayments {
		get { return BillingStore.canMakePayments; }
	}

	public void Update() {
		BillingStore.Poll();
	}

	public void LoadProducts(Boo.Lang.List productIds, ProductListCallback onLoaded, MessageCallback onError) {
		// E.g. the first load takes 1; a later load or ClearLoadProductsCallbacks moves load_id on
		// and silences this one.
		int id = ++load_id;
		List<string> ids = new List<string>();
		foreach (object e in productIds) {
			ids.Add(e as string);
		}
		BillingStore.QueryProducts(ids, (List<BillingProduct> found) => {
			if (id != load_id) return;
			Boo.Lang.List<IAPProduct> products = new Boo.Lang.List<IAPProduct>();
			foreach (BillingProduct p in found) {
				products.Add(new IAPProduct(p.id, p.title, p.price));
			}
			onLoaded(products);
		}, (string message) => {
			if (id != load_id) return;
			onError(message);
		});
	}

	public void ClearLoadProductsCallbacks() {
		load_id++;
	}

	/// <summary>
	/// Declined -> onError(message). Paid -> the product's master lightning is credited and the
	/// purchase posted; onFinished(true) closes the store, onFinished(false) after a failed post.
	/// </summary>
	public void Purchase(string productId, PressHandler onFinished, MessageCallback onError) {
		BillingStore.Purchase(productId, (string transactionId, string receipt) => {
			Utils.puts("purchased " + productId + " " + transactionId);
			// Credited before the post, whatever the post's outcome; an unknown product credits 0.
			Player.AddLightning(lightning_of(productId));
			ServerConnection.instance.PostPurchaseStatus(productId, transactionId, receipt, Player.status, (ServerConnection.StatusCode status) => {
				if (status != ServerConnection.StatusCode.Ok) {
					MenuMonoBehaviour.APIDefaultErrorHandler(status);
				}
				onFinished(status == ServerConnection.StatusCode.Ok);
			});
		}, (string message) => {
			onError(message);
		});
	}

	/// <summary>
	/// Returns the lightning of the first master product whose product_id equals productId, or 0.
	/// </summary>
	public int lightning_of(string productId) {
		foreach (object e in GameEnv.masterProducts) {
			Boo.Lang.Hash h = e as Boo.Lang.Hash;
			if (RuntimeServices.EqualityOperator(h["product_id"], productId)) {
				return RuntimeServices.UnboxInt32(h["lightning"]);
			}
		}
		return 0;
	}
}
