// Stand-in for Unity's inspector attributes: SerializeField, HideInInspector, Header and Space.
namespace UnityEngine
{
    // Marks a private field as serialized: prefab and scene data may set it, Instantiate copies it
    // and JsonUtility writes it.
    public sealed class SerializeField : System.Attribute
    {
    }

    // No AttributeUsage, as in Unity: the scripts also put it on properties.
    public sealed class HideInInspector : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : System.Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Class | System.AttributeTargets.Struct, Inherited = true, AllowMultiple = true)]
    public class SpaceAttribute : System.Attribute
    {
        public readonly float height;

        public SpaceAttribute(float height)
        {
            this.height = height;
        }
    }
}
