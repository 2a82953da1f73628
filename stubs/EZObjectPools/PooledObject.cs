// Stand-in for the EZ Object Pools asset's PooledObject: base of components on pooled objects;
// ParentPool is set by the EZObjectPool that made the object. Deactivating it frees it.
using UnityEngine;

namespace EZObjectPools
{
    public class PooledObject : MonoBehaviour
    {
        public EZObjectPool ParentPool;
    }
}
