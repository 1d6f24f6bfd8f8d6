// Stand-in for the Unity engine's Component, Behaviour and Transform: a plain object model for the
// host (components on GameObjects, enabled state, parent/child hierarchy with local and world
// position and scale); not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A part of a GameObject; its name is the object's name.</summary>
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject?.transform; } }

        internal override string GetName() { return _gameObject is null ? base.GetName() : _gameObject.name; }
        internal override void SetName(string value)
        {
            if (_gameObject is null)
                base.SetName(value);
            else
                _gameObject.name = value;
        }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            _gameObject.SendMessage(methodName, value, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            _gameObject.SendMessageUpwards(methodName, value, options);
        }
    }

    /// <summary>A component that can be switched off: a disabled behaviour gets no Start or Update.</summary>
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public bool isActiveAndEnabled { get { return _enabled && _gameObject is not null && _gameObject.activeInHierarchy; } }
    }

    /// <summary>Position and scale of an object, relative to its parent (the scripts rotate nothing).</summary>
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition = Vector3.zero;
        private Vector3 _localScale = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount { get { return _children.Count; } }

        public Transform GetChild(int index) { return _children[index]; }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        /// <summary>Moves this object under parent (null: to the root), as its last child. With
        /// worldPositionStays the world position and scale are kept.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; t is not null; t = t._parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make " + name + " a child of itself or of its own descendant.");
                    return;
                }
            }
            bool wasActive = _gameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;

            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
            if (parent is not null && parent._gameObject._isPrefab && !_gameObject._isPrefab)
                EngineHost.MarkPrefab(_gameObject);

            if (worldPositionStays)
            {
                position = worldPosition;
                Vector3 parentScale = parent is null ? Vector3.one : parent.lossyScale;
                _localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            _gameObject.OnHierarchyActivityChanged(wasActive);
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        /// <summary>World position.</summary>
        public Vector3 position
        {
            get { return _parent is null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent is null ? value : _parent.InverseTransformPoint(value); }
        }

        /// <summary>World scale (the product of the local scales up the hierarchy).</summary>
        public Vector3 lossyScale
        {
            get { return _parent is null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        /// <summary>A point in this transform's local space, in world space.</summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = Vector3.Scale(_localScale, point) + _localPosition;
            return _parent is null ? inParent : _parent.TransformPoint(inParent);
        }

        /// <summary>A world point, in this transform's local space.</summary>
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = _parent is null ? point : _parent.InverseTransformPoint(point);
            Vector3 local = inParent - _localPosition;
            return new Vector3(Divide(local.x, _localScale.x), Divide(local.y, _localScale.y), Divide(local.z, _localScale.z));
        }

        internal void CopyLocalFrom(Transform source)
        {
            _localPosition = source._localPosition;
            _localScale = source._localScale;
        }

        private static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }
    }
}
