using UnityEngine;

/// <summary>
/// The card's face: UpdateMeshTextures shows the sprite named spriteName.
/// </summary>
public class MeshAtlas : MonoBehaviour {

	public string spriteName;

	public string shownSpriteName;

	public void UpdateMeshTextures()
	{
		shownSpriteName = spriteName;
	}
}
