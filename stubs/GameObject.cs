// A stand-in for the Unity engine's API, written from what this project calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An object in the scene tree, holding components.
    /// </summary>
    public sealed class GameObject : Object
    {
        /// <summary>
        /// Stand-in's own: every object ever created and not destroyed, in creation order.
        /// </summary>
        internal static readonly List<GameObject> Live = new List<GameObject>();

        /// <summary>
        /// Components in the order they were added; the first is the transform.
        /// </summary>
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Creates an active object at the root of the scene; its transform is a <see cref="RectTransform"/>,
        /// since everything here is UI.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            activeSelf = true;
            Live.Add(this);
        }

        /// <summary>
        /// The object's place in the tree.
        /// </summary>
        public Transform transform { get; }

        /// <summary>
        /// The object's own active state.
        /// </summary>
        public bool activeSelf { get; private set; }

        /// <summary>
        /// Active when this object and every parent are active.
        /// </summary>
        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Sets the object's own active state; objects that become active in the tree wake.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            WakeTree();
        }

        /// <summary>
        /// Adds a component; it wakes at once if this object is active in the tree.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            Component component = Attach(typeof(T));
            if (activeInHierarchy) Engine.Wake(component);
            return (T) component;
        }

        /// <summary>
        /// Stand-in's own: creates a component of the type on this object, without waking it.
        /// </summary>
        private Component Attach(Type type)
        {
            Component component = (Component) Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Stand-in's own: the components of this object and its subtree, depth first.
        /// </summary>
        internal IEnumerable<Component> Subtree(bool includeInactive) =>
            components.Concat(transform.children
                .Where(c => includeInactive || c.gameObject.activeSelf)
                .SelectMany(c => c.gameObject.Subtree(includeInactive)));

        /// <summary>
        /// Stand-in's own: wakes the components of every object in this subtree that is now active in
        /// the tree.
        /// </summary>
        internal void WakeTree()
        {
            if (!activeInHierarchy) return;
            foreach (Component component in components.ToList()) Engine.Wake(component);
            foreach (Transform child in transform.children.ToList()) child.gameObject.WakeTree();
        }

        /// <summary>
        /// Stand-in's own: copies this object, its components and its children, recording each copy
        /// against its original; the copy starts inactive at the root, and nothing in it wakes.
        /// </summary>
        internal GameObject CopyTree(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name) { activeSelf = false };
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component component in components.Skip(1)) copies[component] = copy.Attach(component.GetType());
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.CopyTree(copies);
                childCopy.activeSelf = child.gameObject.activeSelf;
                childCopy.transform.SetParent(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Stand-in's own: takes this object and its children out of the tree.
        /// </summary>
        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyTree();
            transform.SetParent(null);
            foreach (Component component in components) component.Destroyed();
            destroyed = true;
            Live.Remove(this);
        }

        /// <summary>
        /// Stand-in's own: takes one component off this object.
        /// </summary>
        internal void RemoveComponent(Component component)
        {
            component.Destroyed();
            components.Remove(component);
        }
    }
}
