using System;
using System.Globalization;
using System.Text.RegularExpressions;

public static class I18NModule {
	// The text for key with %0..%N replaced by the args in one pass, so %1 never eats %10.
	public static string _(string key, params object[] args) {
		string text = I18N.Text(key);
		if (args == null || args.Length == 0) return text;
		return Regex.Replace(text, "%([0-9]+)", m => {
			int i = int.Parse(m.Groups[1].Value);
			return i < args.Length ? Convert.ToString(args[i], CultureInfo.InvariantCulture) : m.Value;
		});
	}
}
