// Stand-in for NGUI's UISprite (NGUI 3): keeps the sprite name; nothing is rendered.
public class UISprite : UIWidget {
	public string spriteName;
}
