// Stand-in for the platform billing service (app store in-app purchases); it never takes a payment.
using System;
using System.Collections.Generic;

namespace Billing {
	public static class BillingStore {
		public static bool canMakePayments = true;
		static bool pays;
		static int transactions;
		static List<Action> pending = new List<Action>();
		static List<Action> due = new List<Action>();
		static readonly List<BillingProduct> catalogue = new List<BillingProduct> {
			new BillingProduct("lightning_10", "10 Lightning", "$0.99"),
			new BillingProduct("lightning_50", "50 Lightning", "$3.99"),
			new BillingProduct("lightning_100", "100 Lightning", "$6.99"),
		};

		// Only tests call this; nothing else can make the store pay.
		public static void SetPaysForTest(bool value) {
			pays = value;
		}

		public static void Reset() {
			canMakePayments = true;
			pays = false;
			pending.Clear();
			due.Clear();
		}

		public static void QueryProducts(IEnumerable<string> ids, Action<List<BillingProduct>> onResult, Action<string> onError) {
			List<string> wanted = new List<string>(ids);
			later(() => {
				if (!canMakePayments) {
					onError("In-app purchases are disabled.");
					return;
				}
				onResult(catalogue.FindAll(p => wanted.Contains(p.id)));
			});
		}

		public static void Purchase(string id, Action<string, string> onPaid, Action<string> onDeclined) {
			later(() => {
				if (!canMakePayments || !catalogue.Exists(p => p.id == id)) {
					onDeclined("Payment unavailable.");
				} else if (!pays) {
					onDeclined("Payment declined.");
				} else {
					transactions++;
					onPaid("test-" + transactions, "test-receipt:" + id);
				}
			});
		}

		// The owner calls this once a frame; an answer comes on a frame after its request's.
		public static void Poll() {
			List<Action> now = due;
			due = pending;
			pending = new List<Action>();
			foreach (Action a in now) a();
		}

		static void later(Action a) {
			pending.Add(a);
		}
	}
}
