using UnityEngine;
using System;

/// <summary>
/// Hands a text to the device's share: a tweet link with the text escaped.
/// </summary>
[Serializable]
public class ShareAgent : MonoBehaviour {
	public void StartShare(string m) {
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(m));
	}
}
