// Stand-in for NGUI's UILabel and UIFont: the label holds its text; its printed size is
// plain arithmetic on the text (longest line and line count times fontSize); nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;

	public Vector2 printedSize {
		get {
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines) {
				if (line.Length > longest) longest = line.Length;
			}
			return new Vector2(longest * fontSize, lines.Length * fontSize);
		}
	}
}

public class UIFont : MonoBehaviour
{
}
