// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dClippedSprite) and
// tk2dSpriteCollectionData. Art is blank: a sprite id stands for a sprite name, in one shared name<->id registry.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	/// The one collection every sprite uses; id 0 is the unnamed sprite.
	public static readonly tk2dSpriteCollectionData shared = new tk2dSpriteCollectionData();
	static readonly List<string> names = new List<string> { null };
	static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

	/// The id standing for that name (a new name gets the next id).
	public int GetSpriteIdByName(string name)
	{
		if (name == null) return 0;
		if (!ids.TryGetValue(name, out int id)) {
			id = names.Count;
			names.Add(name);
			ids[name] = id;
		}
		return id;
	}

	/// The name an id stands for, or null.
	public string GetSpriteName(int id) { return id > 0 && id < names.Count ? names[id] : null; }
}

public class tk2dBaseSprite : MonoBehaviour
{
	public int spriteId;
	public Color color = new Color(1f, 1f, 1f, 1f);

	/// Stand-in only: the name of the sprite shown (get), or shows the sprite of that name (set).
	public string spriteName {
		get { return Collection.GetSpriteName(spriteId); }
		set { spriteId = GetSpriteIdByName(value); }
	}

	public tk2dSpriteCollectionData Collection { get { return tk2dSpriteCollectionData.shared; } }

	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }

	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }

	public void SetSprite(string name) { spriteName = name; }

	/// No art, so nothing to resize.
	public void MakePixelPerfect() { }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions;
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Vector2 clipTopRight = new Vector2(1f, 1f);
}
