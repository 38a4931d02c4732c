/*
 * Tests the lightning store overlay against BillingStore's payment switches, and the daily reward
 * fetched from a locally started RewardServer process. Store tests drive the UI through Harness
 * and assert on its text dump. The reward test advances frames until a callback or flag changes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Billing;
using UnityEngine;
using Xunit;

public class StoreTests {
	[Fact]
	public void StoreListsProductsInMasterOrderAndAPaidPurchaseCreditsPostsAndCloses() {
		Harness.Boot();
		// Reversing the master list in place checks that the store follows master order: 100
		// Lightning must come before 10 Lightning.
		GameEnv.masterProducts.Reverse();
		SaveData.server_name_index = 3;
		BillingStore.SetPaysForTest(true);
		Assert.Contains("Label: \"Loading Products...\"", Harness.Run("wait 1", "click Lightning", "show"));
		string s = Harness.Run("wait 0.5", "show");
		Assert.DoesNotContain("Loading Products...", s);
		Assert.DoesNotContain("50 Lightning", s);
		// The index of 100 Lightning must be found (at least 0) and come no later than the index
		// of 10 Lightning.
		Assert.InRange(s.IndexOf("Label: \"100 Lightning  $6.99\""), 0, s.IndexOf("Label: \"10 Lightning  $0.99\""));
		s = Harness.Run("click 10 Lightning  $0.99", "wait 1", "show");
		// A paid purchase posts its status, credits 10 lightning and closes the store.
		Assert.Contains("--- load 'master/api/purchase_status.json'", s);
		Assert.Equal(10, Player.lightning);
		Assert.Contains("Label: \"10\"", s);
		Assert.DoesNotContain("Get more lightning:", s);
	}

	// Payments off, a product at its version limit, over the lightning limit, a decline while highlighted, no products.
	[Fact]
	public void StoreRefusesAndShowsTheStoresAnswers() {
		Harness.Boot();
		BillingStore.canMakePayments = false;
		Assert.Contains("Label: \"In App Purchase is currently disabled.\\nPlease check your device settings.\"", Harness.Run("wait 1", "click Lightning", "wait 0.5", "show"));
		BillingStore.canMakePayments = true;
		((Boo.Lang.Hash)GameEnv.masterProducts[1])["version_limit"] = "1.2.0";
		// Holding 250, buying 100 would exceed the limit of 300, so the purchase is refused.
		Player.lightning = 250;
		string s = Harness.Run("click Close", "wait 1", "click Lightning", "wait 0.5", "click 100 Lightning  $6.99", "wait 0.5", "show");
		Assert.Contains("Label: \"50 Lightning  $3.99\"", s);
		Assert.Contains("Label: \"You can't have more than 300 lightnings.\"", s);
		// Highlighting after the first click blocks the second click, and the indicator shows.
		// After the decline, the indicator is gone, the button is back and the lightning is
		// unchanged.
		s = Harness.Run("click OK", "wait 1", "click 10 Lightning  $0.99", "click 10 Lightning  $0.99");
		Assert.Contains("nothing to touch named '10 Lightning  $0.99'", s);
		Assert.NotNull(GameObject.Find("Indicator(Clone)"));
		s = Harness.Run("wait 0.5", "show");
		Assert.Contains("Label: \"Payment declined.\"", s);
		Assert.Null(GameObject.Find("Indicator(Clone)"));
		Assert.NotNull(Program.Find("10 Lightning  $0.99"));
		Assert.Equal(250, Player.lightning);
		// An empty product list makes the store report a loading failure.
		GameEnv.master["products"] = new Boo.Lang.List();
		Assert.Contains("Label: \"Loading products failure.\"", Harness.Run("click OK", "click Close", "wait 1", "click Lightning", "wait 0.5", "show"));
	}

	[Fact]
	public void RewardComesFromTheServerOnceADateAndNotWhenItIsDown() {
		Harness.Boot();
		SaveData.server_name_index = 3;
		ServerConnection.StatusCode? got = null;
		// Polls up to 500 times, about 5 s, running one frame per pass so that pending callbacks
		// can fire.
		void until(Func<bool> done) { for (int i = 0; i < 500 && !done(); i++) { Harness.Frames(1); Thread.Sleep(10); } }
		Process server = Process.Start("dotnet", Path.Combine(AppContext.BaseDirectory, "RewardServer.dll"));
		try {
			for (int i = 0; i < 100; i++) {
				// Waits up to 100 × 100 ms for the server port to accept a connection before any
				// request is made.
				try { new TcpClient("localhost", 4866).Dispose(); break; } catch (SocketException) { Thread.Sleep(100); }
			}
			ServerConnection.instance.GetReward(c => got = c);
			until(() => got != null);
			Assert.Equal(ServerConnection.StatusCode.Ok, got);
			// At stage 0, PushReward leaves the reward pending. At stage 2 it grants 5 free
			// lightning and records today's date.
			Player.PushReward();
			Assert.True(Player.hasReward);
			Assert.Equal(0, Player.freeLightning);
			Player.stage = 2;
			Player.PushReward();
			Assert.False(Player.hasReward);
			Assert.Equal(5, Player.freeLightning);
			Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Player.rewardDate);
			got = null;
			ServerConnection.instance.GetReward(c => got = c);
			until(() => got != null);
			// A second fetch on the same date grants no reward.
			Assert.False(Player.hasReward);
			// An older reward date makes the play log trigger a new fetch that grants the reward
			// again.
			Player.rewardDate = "2000-01-01";
			MenuMonoBehaviour.SendPlayLog("deploy/hermes");
			until(() => Player.hasReward);
			Assert.True(Player.hasReward);
			Player.freeLightning = 0;
			Player.PushReward();
			Assert.Equal(5, Player.freeLightning);
			Player.freeLightning = 0;
			// The reward is paid once. A second PushReward adds nothing.
			Player.PushReward();
			Assert.Equal(0, Player.freeLightning);
		} finally {
			server.Kill();
			// Waiting for exit ensures the server is down before the final request.
			server.WaitForExit();
		}
		got = null;
		ServerConnection.instance.GetReward(c => got = c);
		until(() => got != null);
		// With the server down, the fetch reports WwwError and grants no reward.
		Assert.Equal(ServerConnection.StatusCode.WwwError, got);
		Assert.False(Player.hasReward);
	}
}
