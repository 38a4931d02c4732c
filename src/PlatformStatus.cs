/*
 * Reads the current culture for a two-letter language code, "en" under the invariant culture, and
 * a region code, "US" when the culture name yields no region.
 */
using System;
using System.Globalization;

// The machine's language and country (on Linux from LANG).
public static class PlatformStatus {
	public static string CurrentLanguage() {
		string lang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
		return string.IsNullOrEmpty(lang) || lang == "iv" ? "en" : lang;
	}

	public static string CountryCode() {
		try {
			return new RegionInfo(CultureInfo.CurrentCulture.Name).TwoLetterISORegionName;
		} catch (ArgumentException) {
			return "US";
		}
	}
}
