/*
 * When CurrDir is set, swaps the renderer's material texture for the one listed under that
 * direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteManager : MonoBehaviour 
{
	#region Sprite Structs
	[System.Serializable]
	public struct SpriteGroup
	{
		public Direction Dir;
		public Texture SpriteObj;
	}

	#endregion
	[Space(10)]
	[SerializeField]
	private Renderer RendererComponent;
	private Material Mat;

	[SerializeField]
	private List<SpriteGroup> Sprites = new List<SpriteGroup>();

	[SerializeField]
	private int FrameDelayPerSprite = 2;

	public Direction CurrDir
	{
		set
		{
			// Requires Start to have run so that Mat is assigned; if no entry matches, Find
			// returns a default group and the texture becomes null.
			Mat.mainTexture = Sprites.Find(x => x.Dir == value).SpriteObj;
		}
	}

	private void Start()
	{
		Mat = RendererComponent.material;
	}
}
