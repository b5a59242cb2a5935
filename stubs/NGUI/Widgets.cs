// Stand-in for the NGUI plug-in: widgets (labels, sprites, textures) and fonts.
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	// There is no art, so a widget keeps the size it has.
	public virtual void MakePixelPerfect()
	{
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIFont
{
	// Glyphs are measured as half the size wide (narrow) or the full size (wide: CJK, Hangul).
	public int size = 24;

	public int GetWidth(char c)
	{
		return c < 0x1100 ? size / 2 : size;
	}
}

public class UILabel : UIWidget
{
	static UIFont mDefaultFont = new UIFont();
	public UIFont font = mDefaultFont;
	string mText = string.Empty;
	int mLineWidth;
	int mMaxLineCount;
	string mProcessedText;
	Vector2 mSize;

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; mProcessedText = null; }
	}

	// Width in pixels at the font's size (the labels are scaled to it); 0 means no limit.
	public int lineWidth
	{
		get { return mLineWidth; }
		set { mLineWidth = value; mProcessedText = null; }
	}

	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { mMaxLineCount = value; mProcessedText = null; }
	}

	// The text as printed: wrapped at lineWidth and cut after maxLineCount lines.
	public string processedText
	{
		get { if (mProcessedText == null) Process(); return mProcessedText; }
	}

	// Printed size in units of the font size: x the widest line, y the line count.
	public Vector2 relativeSize
	{
		get { if (mProcessedText == null) Process(); return mSize; }
	}

	void Process()
	{
		StringBuilder sb = new StringBuilder();
		int lines = 1, width = 0, widest = 0;
		foreach (char c in mText)
		{
			int w = c == '\n' ? 0 : font.GetWidth(c);
			if (c == '\n' || (mLineWidth > 0 && width > 0 && width + w > mLineWidth))
			{
				if (mMaxLineCount > 0 && lines == mMaxLineCount)
				{
					break;
				}
				sb.Append('\n');
				++lines;
				width = 0;
				if (c == '\n') continue;
			}
			sb.Append(c);
			width += w;
			if (width > widest) widest = width;
		}
		mProcessedText = sb.ToString();
		mSize = new Vector2((float)widest / font.size, lines);
	}
}
