// Stands in for NGUI (Tasharen Entertainment's UI plug-in): the three widgets src/ uses,
// UILabel, UI2DSprite and UIPanel. Buttons are not a type here: the host sends a button's
// method to its object, as an NGUI button's onClick does.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    string m_text = "";

    // Prints when the text changes while the label's object is active in the hierarchy.
    public string text
    {
        get { return m_text; }
        set
        {
            if (m_text == value) return;
            m_text = value;
            if (gameObject.activeInHierarchy)
                Engine.Print($"label {gameObject.name}: {m_text}");
        }
    }

    public int spacingX, spacingY, width, height;
    public Vector2 effectDistance;
}

public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;
    public Color color = Color.white;
    public float fillAmount = 1f;
    public int width, height;
}

public class UIPanel : MonoBehaviour
{
    // The clip region's size, as the last SetRect left it.
    public float width { get; private set; }
    public float height { get; private set; }

    public void SetRect(float x, float y, float width, float height)
    {
        this.width = width;
        this.height = height;
    }
}
