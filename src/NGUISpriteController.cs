/*
 * Sets the UI2DSprite on this object to the sprites entry at the given index.
 */
using UnityEngine;

/// <summary>
/// UI2DSpriteの画像を番号で切り替える
/// </summary>
public class NGUISpriteController : MonoBehaviour
{
	public Sprite[] sprites;

	public void ChangeNum (int num)
	{
		GetComponent<UI2DSprite> ().sprite2D = sprites [num];
	}
}
