// Stand-in for UnityEngine.Camera: nothing is drawn; the camera keeps its settings and converts
// between world, viewport and screen points with plain perspective or orthographic math.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public bool orthographic { get; set; }
        public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }
        float? m_aspect;
        public float aspect { get { return m_aspect ?? pixelWidth / (float)Math.Max(1, pixelHeight); } set { m_aspect = value; } }

        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width, h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
            }
        }
        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }

        // The camera drawing at the moment: none, since nothing is drawn.
        public static Camera current { get { return null; } }
        // The camera tagged MainCamera; on a level not in the repository, the "Main Camera" it hands out, as a scene's is tagged.
        public static Camera main
        {
            // The fallback finds the camera by its path and checks neither its tag nor whether it
            // is enabled; Unity returns only an enabled camera tagged MainCamera, else null.
            get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? EngineLoop.s_roots.LastOrDefault(r => r.m_level && r.Live)?.transform.FindPath("Main Camera", true)?.gameObject.GetComponent<Camera>(); }
        }
        public static Camera[] allCameras
        {
            get
            {
                return EngineLoop.AllSceneObjects().Where(go => go.Live).SelectMany(go => go.m_components.OfType<Camera>())
                    .Where(c => c.enabled && !c.m_destroyed).OrderBy(c => c.depth).ToArray();
            }
        }

        // Half the width and height of the view at a distance in front of the camera.
        Vector2 HalfExtents(float distance)
        {
            float h = orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtents(local.z);
            if (half.x == 0f || half.y == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / half.x * 0.5f + 0.5f, local.y / half.y * 0.5f + 0.5f, local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtents(position.z);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, orthographic ? transform.forward : near - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        // The aspect follows the screen (or target texture) again.
        public void ResetAspect() { m_aspect = null; }

        // Every setting of the other camera, and its place.
        public void CopyFrom(Camera other)
        {
            depth = other.depth; cullingMask = other.cullingMask; clearFlags = other.clearFlags; backgroundColor = other.backgroundColor;
            orthographic = other.orthographic; orthographicSize = other.orthographicSize; fieldOfView = other.fieldOfView;
            nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane; rect = other.rect; targetTexture = other.targetTexture;
            m_aspect = other.m_aspect;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
        }
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
}
