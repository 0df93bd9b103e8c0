// Replaces the NGUI widgets that the scripts use; each holds what it would show.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public float fillAmount = 1;
	public string spriteName;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}
