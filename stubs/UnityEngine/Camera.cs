// Headless stand-in for the game engine's Camera: main camera lookup and screen/viewport/world conversions.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public float aspect => (float)pixelWidth / pixelHeight;
        /// <summary>
        /// Pixel size is always the whole screen, at least 1; in Unity it is the camera's viewport
        /// rect of the screen, which this stub does not have.
        /// </summary>
        public int pixelWidth => Math.Max(1, Screen.width);
        public int pixelHeight => Math.Max(1, Screen.height);

        public static Camera main => SceneRunner.Live().Where(g => g._tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public static Camera mainCamera => main;

        // Half extents of the view at distance z in front of the camera.
        Vector2 Half(float z)
        {
            float h = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            return new Vector2(h * aspect, h);
        }
        Vector3 CamPos => transform.position;
        Quaternion CamRot => transform.rotation;

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var h = Half(v.z);
            return CamPos + CamRot * new Vector3((v.x * 2f - 1f) * h.x, (v.y * 2f - 1f) * h.y, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(CamRot) * (p - CamPos);
            var h = Half(l.z);
            if (Math.Abs(h.x) < 1e-12f || Math.Abs(h.y) < 1e-12f) return new Vector3(0.5f, 0.5f, l.z);
            return new Vector3((l.x / h.x + 1f) * 0.5f, (l.y / h.y + 1f) * 0.5f, l.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));

        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            Vector3 dir = orthographic ? CamRot * Vector3.forward : near - CamPos;
            return new Ray(near, dir);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
    }
}
