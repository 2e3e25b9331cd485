/// <summary>
/// Holds an item id; Start only looks up the UISprite component and discards the result.
/// </summary>
public class UIItemSpriteIcon : UnityEngine.MonoBehaviour
{
	public uint itemId;

	private void Start()
	{
		base.GetComponent<UISprite>();
	}

	private void Update()
	{
	}
}
