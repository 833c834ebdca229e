// Stand-in for 2D Toolkit: sprites, clipped sprites, sprite animators, text meshes and sprite
// collections. They keep what the scripts set (sprite name, colour, text, clip, frame) and draw nothing.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	string spriteName;

	public tk2dSpriteDefinition CurrentSprite { get { return new tk2dSpriteDefinition { name = spriteName }; } }
	public void SetSprite(string newName) { spriteName = newName; }
	public void SetSprite(tk2dSpriteCollectionData collection, string newName) { spriteName = newName; }
	public void SetSprite(int spriteId) { spriteName = spriteId.ToString(); }
}

public class tk2dClippedSprite : tk2dSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Color color2 = Color.white;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	string clipName;
	bool playing;
	int frame;

	public void Play() { playing = true; frame = 0; }
	public void Play(string clip) { clipName = clip; Play(); }
	public void Stop() { playing = false; }
	public bool IsPlaying(string clip) { return playing && clipName == clip; }
	public void SetFrame(int n) { frame = n; }
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public static class tk2dSystem
{
	// A collection is an asset, not a scene object: it lives on an inactive GameObject of its name.
	public static T LoadResourceByName<T>(string name) where T : class
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go.AddComponent<tk2dSpriteCollectionData>() as T;
	}
}
