// Stand-in for NGUI's UITexture (NGUI 3): keeps the texture; nothing is rendered.
using UnityEngine;

public class UITexture : UIWidget {
	public Texture mainTexture;
}
