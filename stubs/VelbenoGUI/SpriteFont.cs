// Stand-in for the SpriteFont component of the VelbenoGUI asset: it keeps its text and tint; drawing is not rebuilt.
using UnityEngine;

public class SpriteFont : MonoBehaviour
{
	public string text = "";
	public Color tint = Color.white;

	public void SetText(string value) { text = value; }

	public void SetColorTint(Color value) { tint = value; }
}
