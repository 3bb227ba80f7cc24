// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel): they keep their values and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int width = 100;
    public int height = 100;

    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UISprite : UIWidget
{
    float mFill = 1f;
    public string spriteName;
    public float fillAmount { get { return mFill; } set { mFill = value < 0f ? 0f : value > 1f ? 1f : value; } }
}

public class UILabel : UIWidget
{
    string mText = "";
    public int fontSize = 16;
    public Font trueTypeFont;

    public string text { get { return mText; } set { mText = value ?? ""; } }
}
