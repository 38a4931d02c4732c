/*
 * Localizes a key through GameEnv.texts, falling back to the key when no table or entry exists.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
[System.Serializable]
public class I18N
{
	public I18N()
	{

	}
		public static string Text(string key)
		{
			if(GameEnv.texts == null) {
				return key;
			}
			var val = (GameEnv.texts as Boo.Lang.Hash)[key] as string;
			return (val != null) ? val : key;
		}
}
