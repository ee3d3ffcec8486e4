// A stand-in for the Unity engine's API, written from what this project calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A part of a <see cref="GameObject"/>.
    /// </summary>
    public class Component : Object
    {
        /// <summary>
        /// The object this component is on.
        /// </summary>
        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// The transform of the object this component is on.
        /// </summary>
        public Transform transform => gameObject.transform;

        /// <summary>
        /// A component's name is its object's name.
        /// </summary>
        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        /// <summary>
        /// The first component of type T on this object alone.
        /// </summary>
        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// The first component of type T on this object, then its active children depth first.
        /// </summary>
        public T GetComponentInChildren<T>() => gameObject.Subtree(false).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Every component of type T on this object and its children depth first, inactive ones only
        /// when asked.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            gameObject.Subtree(includeInactive).OfType<T>().ToArray();

        /// <summary>
        /// Stand-in's own: marks this component destroyed.
        /// </summary>
        internal void Destroyed() => destroyed = true;
    }

    /// <summary>
    /// An object's place in the tree.
    /// </summary>
    public class Transform : Component
    {
        /// <summary>
        /// Stand-in's own: the children in order.
        /// </summary>
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// The parent, or null at the root.
        /// </summary>
        public Transform parent { get; private set; }

        /// <summary>
        /// Moves this object under a new parent, last among its children; objects that become active
        /// in the tree wake.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            gameObject.WakeTree();
        }
    }

    /// <summary>
    /// The transform of a UI object.
    /// </summary>
    public class RectTransform : Transform
    {
    }

    /// <summary>
    /// A component that can be enabled.
    /// </summary>
    public class Behaviour : Component
    {
    }

    /// <summary>
    /// A scripted component; the engine calls its Awake, Start and Update by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Stand-in's own: whether Awake and Start have run.
        /// </summary>
        internal bool awoken, started;
    }
}
