/*
 * Persistent singleton that indexes each EZObjectPool under its object by PoolName, so other code
 * can take pooled objects by name through static helpers. The first instance builds the table in
 * Awake and survives scene loads, and later copies destroy themselves.
 */
using System.Collections.Generic;
using EZObjectPools;
using UnityEngine;

public class ObjectPoolManager : MonoBehaviour
{
    public Dictionary<string, EZObjectPool> objectPoolTable;
    private static ObjectPoolManager sInstance;
    public static ObjectPoolManager Instance
    {
        get { return sInstance; }
        private set { }
    }
    
    public static bool ContainsKeyTable(string name)
    {
        // Returns false when no manager exists yet.
        if (Instance == null)
            return false;

        return Instance.objectPoolTable.ContainsKey(name);
    } 
    
    public static bool TryGetNextObject(string name, Vector3 pos, Quaternion rot, out GameObject obj)
    {
        if (ContainsKeyTable(name))
        {
            return Instance.objectPoolTable[name].TryGetNextObject(pos, rot, out obj);
        }

        // The out parameter must be set on every path, so an unknown name yields null with false.
        obj = null;
        
        
        
        return false;
    }

     

    void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
            objectPoolTable = new Dictionary<string, EZObjectPool>();
            var pools = GetComponentsInChildren<EZObjectPool>();

            for (int i = 0; i < pools.Length; i++)
            {
                // Dictionary.Add throws on a repeated key, so every pool under this object needs a
                // distinct PoolName.
                objectPoolTable.Add(pools[i].PoolName, pools[i]);
            }
            
            DontDestroyOnLoad(gameObject);
        }
        else 
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Passes AllInActive to every registered pool.
    /// </summary>
    public void AllDisable()
    {
        foreach (var item in objectPoolTable)
        {
            item.Value.AllInActive();
        }
    }
    
}
