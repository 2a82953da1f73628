/*
 * Empty data class that StageDataManager saves to JSON and loads back.
 */
using UnityEngine;

public class StageData
{
}
