// Stand-in for UnityEngine.Camera: no rendering, only its settings and the screen/viewport/world conversions (orthographic and perspective).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Every constructed camera joins a static list, which main prunes of destroyed cameras before
    /// searching it. The screen, viewport and world conversions are built from the transform,
    /// orthographicSize or fieldOfView, and the screen or target-texture size.
    /// </summary>
    public enum CameraClearFlags { SolidColor = 2, Depth = 3 }

    public class Camera : Behaviour
    {
        static readonly List<Camera> s_Cameras = new List<Camera>();

        [SerializeField] bool m_Orthographic;
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] float m_Depth;
        [SerializeField] int m_CullingMask = -1;
        [SerializeField] Color m_BackgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        /// <summary>
        /// Starts at 0, which no member of this enum names, whereas a new Unity camera clears to
        /// Skybox. Unity's enum also has Skybox, Color and Nothing, which this one lacks.
        /// </summary>
        [SerializeField] CameraClearFlags m_ClearFlags;
        [SerializeField] RenderTexture m_TargetTexture;

        public Camera() { s_Cameras.Add(this); }

        static bool IsUsable(Camera c)
        {
            return !Object.IsNull(c) && c.m_GameObject != null && !c.m_GameObject.m_Destroyed && c.isActiveAndEnabled;
        }
        static void Prune()
        {
            s_Cameras.RemoveAll(c => c.m_Destroyed || (c.m_GameObject != null && c.m_GameObject.m_Destroyed));
        }

        /// <summary>The first enabled camera tagged "MainCamera" (stand-in: else any enabled camera, else null).</summary>
        public static Camera main
        {
            get
            {
                Prune();
                foreach (Camera c in s_Cameras) if (IsUsable(c) && c.m_GameObject.tag == "MainCamera") return c;
                foreach (Camera c in s_Cameras) if (IsUsable(c)) return c;
                return null;
            }
        }

        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = Mathf.Clamp(value, 1e-5f, 179f); } }
        public float depth { get { return m_Depth; } set { m_Depth = value; } }
        public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
        public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
        public CameraClearFlags clearFlags { get { return m_ClearFlags; } set { m_ClearFlags = value; } }
        public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }

        float TargetWidth { get { return m_TargetTexture != null ? m_TargetTexture.width : Screen.width; } }
        float TargetHeight { get { return m_TargetTexture != null ? m_TargetTexture.height : Screen.height; } }

        /// <summary>The whole screen (or target texture): the viewport rectangle is never changed.</summary>
        public Rect pixelRect { get { return new Rect(0f, 0f, TargetWidth, TargetHeight); } }
        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }

        /// <summary>Width / height of the pixel rect.</summary>
        float Aspect
        {
            get
            {
                Rect r = pixelRect;
                return r.height > 0f ? r.width / r.height : 1f;
            }
        }

        // ---------------- conversions ----------------

        Vector3 CameraPosition { get { return transform.position; } }
        Quaternion CameraRotation { get { return transform.rotation; } }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        /// <summary>
        /// Viewport (0..1, z = distance in front of the camera) to world. Orthographic: the view is 2*orthographicSize high and
        /// aspect times that wide, centred on the camera; perspective: the frustum at distance z.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfH, halfW;
            if (m_Orthographic) { halfH = m_OrthographicSize; halfW = halfH * Aspect; }
            else
            {
                float t = Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
                halfH = t * position.z; halfW = halfH * Aspect;
            }
            var local = new Vector3((position.x * 2f - 1f) * halfW, (position.y * 2f - 1f) * halfH, position.z);
            return CameraPosition + CameraRotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(CameraRotation) * (position - CameraPosition);
            float halfH, halfW;
            if (m_Orthographic) { halfH = m_OrthographicSize; halfW = halfH * Aspect; }
            else
            {
                float t = Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
                float z = Mathf.Abs(local.z) < 1e-7f ? 1e-7f : local.z;
                halfH = t * z; halfW = halfH * Aspect;
            }
            float vx = halfW != 0f ? local.x / halfW * 0.5f + 0.5f : 0.5f;
            float vy = halfH != 0f ? local.y / halfH * 0.5f + 0.5f : 0.5f;
            return new Vector3(vx, vy, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
    }
}
