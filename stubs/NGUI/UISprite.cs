// Stand-in for NGUI (UIBasicSprite, UISprite, UITexture): image widgets that keep their fill amount and sprite name.
public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public string spriteName = "";
}

public class UITexture : UIBasicSprite
{
}
