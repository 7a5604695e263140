// Stand-in for NGUI's widgets: plain components. There is no renderer; the host reads them.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
    public Color color = Color.white;
}

public class UITexture : MonoBehaviour
{
}
