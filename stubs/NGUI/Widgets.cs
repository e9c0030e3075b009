// Stand-in for NGUI's widgets (UIWidget, UILabel, UITexture, UIPanel, UISpriteAnimation): nothing is
// drawn or animated here; each keeps the values the scripts set and read.
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
    public void Play() { }
    public void Pause() { }
}
