/*
 * A building that gives no reward and does nothing when destroyed.
 */
using UnityEngine;

public class BuildingItem : Building
{
    protected override void BeforeDestroy()
    {
        
    }
}
