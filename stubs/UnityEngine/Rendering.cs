// Stand-in for the Unity engine: renderers hold what they would show; attributes.
using System;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // Orthographic, on a 1280x720 screen.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // The camera's turn is not applied, unlike Unity; the two agree only while the camera
            // has no rotation.
            Vector3 gap = position - transform.position;
            float pixels = 360 / orthographicSize;
            return new Vector3(640 + gap.x * pixels, 360 + gap.y * pixels, gap.z);
        }
    }

    public class Sprite : Object
    {
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class LineRenderer : Component
    {
        public float startWidth, endWidth;
        public Color startColor, endColor;
        public bool useWorldSpace;
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        internal Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}
