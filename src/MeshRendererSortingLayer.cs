/*
 * Stores sorting layer names and the current one as serialized data, with no behaviour of its own.
 */
using UnityEngine;

public class MeshRendererSortingLayer : MonoBehaviour
{
    [SerializeField] public string[] sortingLayerNamess;
    [SerializeField]
    public string currentSortingLayer = string.Empty;
}
