// Stand-in for the Unity engine (not the real one): only what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Quaternion localRot = Quaternion.identity;
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        internal override void OnCloned()
        {
            parentTransform = null;
            children = new List<Transform>();
        }

        private static Quaternion Normalize(Quaternion q)
        {
            float len = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return len == 0f ? Quaternion.identity : new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len);
        }

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation
        {
            get => localRot;
            set => localRot = Normalize(value);
        }

        public Vector3 position
        {
            // Parent scale is ignored here; Unity also passes the local position through the
            // parents' scale.
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * Normalize(value);
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
        }

        public Transform parent
        {
            get => parentTransform;
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
            }
        }

        /// <summary>
        /// Only direct children with exactly this name match; Unity's Find also follows paths such
        /// as "a/b".
        /// </summary>
        public Transform Find(string name) => children.Find(c => c.name == name);

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }
}
