// Headless stand-in for the Vectrosity line-drawing plugin: lines are plain state, nothing is rendered.
using UnityEngine;

namespace Vectrosity
{
    public enum LineType { Continuous, Discrete }
    public enum Visibility { Dynamic, Static, Always, None }
    public enum Brightness { Fog, None }

    public class VectorLine
    {
        static Camera cam;
        static Camera cam3D;
        static GameObject vectorCam;
        public static int vectorCamDepth;

        public string name;
        public Vector3[] points3;
        public Color color;
        public Material material;
        public float lineWidth;
        public LineType lineType;
        public int depth;
        public GameObject vectorObject;
        public Transform drawTransform;
        public Visibility visibility;
        public bool drawn;
        public bool drawn3D;
        int _layer;

        public VectorLine(string name, Vector3[] points, Color color, Material material, float width, LineType lineType)
        {
            this.name = name;
            points3 = points;
            this.color = color;
            this.material = material;
            lineWidth = width;
            this.lineType = lineType;
            vectorObject = new GameObject("Vector " + name);
        }

        public int layer
        {
            get { return _layer; }
            set { _layer = value; if (vectorObject != null) vectorObject.layer = value; }
        }

        public static void SetCamera(Camera camera)
        {
            cam = camera;
            if (vectorCam == null)
            {
                vectorCam = new GameObject("VectorCam");
                vectorCam.AddComponent<Camera>();
            }
            if (camera != null) vectorCam.transform.parent = camera.transform;
        }

        public static void SetCamera3D(Camera camera)
        {
            cam3D = camera;
        }

        /// <summary>
        /// Only stores the value, whereas Vectrosity sets its vector camera's depth.
        /// </summary>
        public static void SetVectorCamDepth(int depth)
        {
            vectorCamDepth = depth;
        }

        /// <summary>
        /// Builds no mesh and only flags the line, whereas Vectrosity's Draw builds the line's mesh
        /// from its points.
        /// </summary>
        public void Draw()
        {
            if (vectorCam == null) SetCamera(cam != null ? cam : Camera.main);
            drawn = true;
        }

        public void Draw3D()
        {
            if (cam3D == null) cam3D = Camera.main;
            drawn3D = true;
        }
    }

    public static class VectorManager
    {
        public static void ObjectSetup(GameObject go, VectorLine line, Visibility visibility, Brightness brightness, bool makeBounds)
        {
            line.drawTransform = go.transform;
            line.visibility = visibility;
        }
    }
}
