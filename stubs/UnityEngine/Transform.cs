// Plain stand-in of the Unity engine (not Unity): Transform and RectTransform. A child keeps its
// offset from its parent; rotation and scale are stored only.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 local;
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        // World position.
        public Vector3 position
        {
            get { return parentT == null ? local : parentT.position + local; }
            set { local = parentT == null ? value : value - parentT.position; }
        }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value); }
        }

        // Keeps the world position.
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            position = world;
        }

        public void Translate(Vector3 v) { position = position + v; }
        public void Rotate(Vector3 e) { eulerAngles = eulerAngles + e; }

        // Direct child by name, inactive ones too.
        public Transform FindChild(string name)
        {
            foreach (var c in children)
                if (c.name == name) return c;
            return null;
        }

        // Over a snapshot of the direct children, since scripts destroy children inside the loop.
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }
}
