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

    // A heading over fields in the inspector; nothing reads it here.
    public sealed class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string text)
        {
        }
    }

    // A gap above a field in the inspector; nothing reads it here.
    public sealed class SpaceAttribute : System.Attribute
    {
        public SpaceAttribute(float pixels)
        {
        }
    }
}
