// Stand-in for the EncryptedPlayerPrefs Unity asset; only its Md5 helper is used.
using System;
using System.Security.Cryptography;
using System.Text;

public static class EncryptedPlayerPrefs {
	public static string Md5(string text) {
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
	}
}
