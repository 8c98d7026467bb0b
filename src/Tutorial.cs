/*
 * Holds one tutorial or rule page: its id, image URL, active flag and the texture loaded for it.
 */
using SimpleJSON;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public UI2DSprite imgTut;

	public string id;
	public string urlImage;
	public int acitve;
	public Texture2D imageTexture;
	public const int Acount = 8;

	public Tutorial(string id, string image, int active)
	{
		this.id = id;
		this.urlImage = image;
		this.acitve = active;
	}

	void OnEnable()
	{
	}
}
