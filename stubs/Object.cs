// A stand-in for the Unity engine's API, written from what this project calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Marks a private field that the engine's scene loading sets.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Base of everything the engine owns; reads as false when null or destroyed.
    /// </summary>
    public class Object
    {
        /// <summary>
        /// Set by <see cref="Destroy"/>.
        /// </summary>
        private protected bool destroyed;

        /// <summary>
        /// The object's name.
        /// </summary>
        public virtual string name { get; set; }

        /// <summary>
        /// False when null or destroyed.
        /// </summary>
        public static implicit operator bool(Object exists) => (object) exists != null && !exists.destroyed;

        /// <summary>
        /// Copies the original's whole object tree with its components under the parent, and returns
        /// the copy's counterpart of the original.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = source.CopyTree(copies);
            foreach (KeyValuePair<Object, Object> pair in copies) CopyFields(pair.Key, pair.Value, copies);
            copy.transform.SetParent(parent);
            copy.SetActive(source.activeSelf);
            return (T) copies[original];
        }

        /// <summary>
        /// Destroys a game object with its children, or a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) gameObject.DestroyTree();
            else if (obj is Component component) component.gameObject.RemoveComponent(component);
        }

        /// <summary>
        /// Stand-in's own: copies the serialized fields, as the engine does: references into the copied
        /// tree point at the copies, and the copy keeps its own events and lists.
        /// </summary>
        private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> copies)
        {
            if (!(source is Component)) return;
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                           BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                    object value = field.GetValue(source);
                    if (value is Object reference)
                        value = copies.TryGetValue(reference, out Object mapped) ? mapped : reference;
                    else if (value != null && !(value is string) && !field.FieldType.IsValueType &&
                             !field.FieldType.IsArray) continue;
                    field.SetValue(copy, value);
                }
            }
        }
    }
}
