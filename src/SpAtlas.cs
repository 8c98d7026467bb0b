using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sprite Atlases store sprites packed from their sources into a single texture.
/// </summary>

public class SpAtlas : ScriptableObject
{
	/// <summary>
	/// Set when the atlas needs repacking.
	/// </summary>
	public bool Dirty = true;
	public bool AutoUpdate = false;

	public bool ForceSquare = false;
	public string Identifier;
	public int Width, Height;
	public bool DefaultTrim = true;
	public int DefaultPadSize = 1;
	public SpPadStyle DefaultPadStyle;

	public Texture2D Texture;
	public List<SpSource> Sources = new List<SpSource>();
	public List<Sprite> Sprites = new List<Sprite>();
}
