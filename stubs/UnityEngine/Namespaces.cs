// Stand-in for the Unity engine's namespaces the scripts import: UnityEngine.Serialization (the
// FormerlySerializedAs attribute, which only renames fields in Unity's editor), and UnityEngine.UI and
// UnityEngine.Networking, which the scripts import but use nothing from.
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}

namespace UnityEngine.UI
{
    // Only there so that the namespace exists: EventLogger imports it and uses none of its types.
    internal static class NamespacePlaceholder
    {
    }
}

namespace UnityEngine.Networking
{
    // Only there so that the namespace exists: LoadingView imports it and uses none of its types.
    internal static class NamespacePlaceholder
    {
    }
}
