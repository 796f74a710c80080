/*
 * Enumerates asset kinds from Text through Video, valued 0 to 11.
 */
using System;

public enum AssetType
{
	Text,
	Font,
	Texture,
	AudioClip,
	GameObject,
	Sprite,
	Material,
	Child,
	Mesh,
	TextMeshPFont,
	Object,
	Video
}
