using UnityEngine;

/// <summary>
/// Sits on a UI particle effect: the effect is drawn in the render queue of the widget it names
/// (m_useSprite or m_useTexture), just above it when m_isGreater, else just below. Nothing is
/// drawn here, so it keeps the widget and the order for the renderer.
/// </summary>
public class ParticleRenderQSetter : MonoBehaviour
{
    public UISprite m_useSprite;

    public UITexture m_useTexture;

    public bool m_isGreater;
}
