// Stand-in for Unity's engine (UnityEngine): Transform and RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// World position = parent's world position + parent's world rotation × localPosition; world
    /// rotation = parent's world rotation × localRotation. Scale stays local: it does not pass down the
    /// hierarchy. Rotations are normalized when set.
    /// </summary>
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        internal Vector3 _localPosition;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Quaternion localRotation { get => _localRotation; set => _localRotation = Quaternion.Normalize(value); }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }

        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.position + _parent.rotation * _localPosition;
            set => _localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        /// <summary>
        /// Unlike Unity, setting the parent keeps the local values, so the world position follows the
        /// new parent.
        /// </summary>
        public Transform parent { set => SetParent(value); }

        /// <summary>
        /// Keeps the local values whatever worldPositionStays says (see parent).
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (ReferenceEquals(parent, _parent))
            {
                return;
            }
            for (Transform t = parent; t != null; t = t._parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make " + name + " a child of its own descendant.");
                    return;
                }
            }
            bool before = gameObject.activeInHierarchy;
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
            if (before != gameObject.activeInHierarchy)
            {
                Engine.Propagate(gameObject, !before);
            }
        }

        public int childCount => _children.Count;

        public Transform GetChild(int index) => _children[index];
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// localPosition's x and y.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(_localPosition.x, _localPosition.y);
            set => _localPosition = new Vector3(value.x, value.y, _localPosition.z);
        }
    }
}
