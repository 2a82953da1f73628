// Stand-in for the EZ Object Pools asset's EZObjectPool: a real pool of Instantiate'd copies of
// Template kept as inactive children; an object that is inactive again is free for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
    public class EZObjectPool : MonoBehaviour
    {
        public GameObject Template;
        public string PoolName;
        public int PoolSize;
        public bool AutoResize;
        public bool InstantiateOnAwake = true;

        private readonly List<GameObject> objects = new List<GameObject>();

        void Awake()
        {
            if (InstantiateOnAwake)
                for (int i = 0; i < PoolSize; i++) NewObject();
        }

        private GameObject NewObject()
        {
            GameObject obj = Instantiate(Template);
            obj.name = Template.name;
            obj.transform.parent = transform;
            obj.SetActive(false);
            PooledObject pooled = obj.GetComponent<PooledObject>();
            if (pooled != null) pooled.ParentPool = this;
            objects.Add(obj);
            return obj;
        }

        /// Activates a free object at pos/rot; false when all are in use and the pool may not grow.
        public bool TryGetNextObject(Vector3 pos, Quaternion rot, out GameObject obj)
        {
            objects.RemoveAll(o => o == null);
            obj = objects.Find(o => !o.activeSelf);
            if (obj == null && (AutoResize || objects.Count < PoolSize)) obj = NewObject();
            if (obj == null) return false;
            obj.transform.position = pos;
            obj.transform.rotation = rot;
            obj.SetActive(true);
            return true;
        }

        public void AllInActive()
        {
            foreach (GameObject obj in objects)
                if (obj != null) obj.SetActive(false);
        }
    }
}
