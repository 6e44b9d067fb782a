// Stand-in for the Unity engine (UnityEngine): objects, components, the scene they belong to and
// the frame loop that calls Start and Update. Nothing here is the engine's own code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>Removes the object at the end of the frame, as Unity does.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                PlayerLoop.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null)
                obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = ReferenceEquals(a, null) || a.destroyed;
            bool bIsNull = ReferenceEquals(b, null) || b.destroyed;
            if (aIsNull || bIsNull)
                return aIsNull && bIsNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.sceneObjects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            base.DestroyNow();
            foreach (Transform child in transform.children.ToList())
                child.gameObject.DestroyNow();
            foreach (Component component in components)
                component.destroyed = true;
            transform.SetParent(null, true);
            PlayerLoop.sceneObjects.Remove(this);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        /// <summary>Rotation about the z axis, in degrees: the only axis the scripts turn.</summary>
        public float rotationZ { get; set; }
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Positions are kept in world space, so the position stays either way.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>Turns the object about its own position.</summary>
        public void RotateAround(Vector3 axis, float angle)
        {
            rotationZ += angle * Math.Sign(axis.z);
        }

        /// <summary>Turns the object and its position about a point, about the z axis.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float radians = angle * Math.Sign(axis.z) * Mathf.PI / 180f;
            Vector3 offset = position - point;
            position = point + new Vector3(offset.x * Mathf.Cos(radians) - offset.y * Mathf.Sin(radians),
                                           offset.x * Mathf.Sin(radians) + offset.y * Mathf.Cos(radians), offset.z);
            RotateAround(axis, angle);
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }

    /// <summary>
    /// The engine's loop and scene, for the player: the GameObjects of the loaded scene, the
    /// pending Start, Update and Destroy calls, and the scene load asked for.
    /// </summary>
    public static class PlayerLoop
    {
        public static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static string pendingScene;

        /// <summary>One frame: Start on behaviours that became active, Update on the active ones,
        /// then the pending destroys. Returns the scene a script asked to load, or null.</summary>
        public static string RunFrame()
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(b => b.started).ToList())
            {
                if (!behaviour.destroyed && behaviour.gameObject.activeSelf)
                    Call(behaviour, "Update");
            }
            foreach (Object obj in pendingDestroy.ToList())
                obj.DestroyNow();
            pendingDestroy.Clear();
            string scene = pendingScene;
            pendingScene = null;
            return scene;
        }

        /// <summary>Destroys every GameObject of the scene, before another is loaded.</summary>
        public static void UnloadScene()
        {
            foreach (GameObject obj in sceneObjects.ToList())
                obj.DestroyNow();
            pendingDestroy.Clear();
        }

        private static IEnumerable<MonoBehaviour> ActiveBehaviours()
        {
            return sceneObjects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    try
                    {
                        info.Invoke(behaviour, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
            }
        }
    }
}
