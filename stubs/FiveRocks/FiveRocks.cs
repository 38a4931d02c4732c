// Stand-in for FiveRocksUnity.FiveRocks, the analytics SDK: events are printed, not sent.
using System;

namespace FiveRocksUnity {
	public static class FiveRocks {
		public static void SetUserId(string userId) {
			Console.WriteLine("analytics user " + userId);
		}

		public static void TrackEvent(string category, string name, string param1, string param2, long value) {
			string line = "analytics " + category + " " + name;
			if (param1 != null) line += " " + param1;
			if (param2 != null) line += " " + param2;
			Console.WriteLine(line + " " + value);
		}
	}
}
