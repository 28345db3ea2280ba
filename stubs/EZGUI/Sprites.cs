// Stand-in for EZ GUI's sprite and text classes (SpriteRoot, SpriteBase, AutoSpriteBase, PackedSprite,
// SimpleSprite, SpriteText): they keep the state the game sets and draw nothing. Own code, written from
// the game's calls.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
    public Color color = Color.white;

    public void SetColor(Color c) { color = c; }
}

public class SpriteBase : SpriteRoot
{
}

public class AutoSpriteBase : SpriteBase
{
    internal int curFrame, curAnim;

    public void SetCurFrame(int index) { curFrame = index; }

    public void PlayAnim(int index) { curAnim = index; curFrame = 0; }
}

public class PackedSprite : AutoSpriteBase
{
}

public class SimpleSprite : SpriteBase
{
    internal float width, height;
    internal Vector2 lowerLeftPixel, pixelDimensions;

    public void Setup(float w, float h, Vector2 lowerleftPixel, Vector2 pixeldimensions)
    {
        width = w;
        height = h;
        lowerLeftPixel = lowerleftPixel;
        pixelDimensions = pixeldimensions;
    }
}

public class SpriteText : MonoBehaviour
{
    public Color color = Color.white;
    string m_text = "";
    internal bool hidden;

    public string Text { get { return m_text; } set { m_text = value; } }

    public void SetColor(Color c) { color = c; }

    public void Hide(bool tf) { hidden = tf; }
}
