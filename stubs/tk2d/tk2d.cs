// Stand-in for 2D Toolkit (tk2d): sprites by plain name, text meshes and buttons. No art exists, so
// nothing is drawn.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteDefinition CurrentSprite = new tk2dSpriteDefinition ();
	public Color color = new Color (1, 1, 1, 1);

	public void SetSprite (string name)
	{
		CurrentSprite = new tk2dSpriteDefinition { name = name };
	}

	// A new object carrying a sprite made from the texture.
	public static GameObject CreateFromTexture (Texture2D texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
	{
		var sprite = new GameObject ("Sprite");
		sprite.AddComponent<tk2dSprite> ();
		return sprite;
	}
}

public class tk2dSpriteCollectionSize
{
	public static tk2dSpriteCollectionSize ForTk2dCamera ()
	{
		return new tk2dSpriteCollectionSize ();
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	// There is no mesh to rebuild: the text is shown as it is.
	public void Commit ()
	{
	}
}

// A tap on the button's own collider sends its message to targetObject.
public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";

	void Update ()
	{
		if (Input.GetMouseButtonDown (0) && targetObject != null
			&& Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out var hit, float.MaxValue)
			&& hit.transform.gameObject == gameObject)
			targetObject.SendMessage (messageName);
	}
}
