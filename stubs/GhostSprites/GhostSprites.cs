// Stand-in for the GhostSprites after-image asset: while isEnable, every `spacing` frames it
// records a ghost (position, rotation, scale and one of the added materials in turn) of its
// object, keeping at most trailSize; when disabled the trail shrinks by one ghost a frame.
// Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class GhostSprites : MonoBehaviour
{
    public struct Ghost
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
        public Material material;
        public Color color;
    }

    public Color color = Color.white;
    public bool isEnable;
    public int trailSize = 20;
    public int spacing = 1;

    private readonly List<Material> materials = new List<Material>();
    private readonly List<Ghost> ghosts = new List<Ghost>();
    private int frame;
    private int made;

    /// The ghosts now in the trail, oldest first.
    public IList<Ghost> Ghosts { get { return ghosts.AsReadOnly(); } }

    public void AddToMaterialList(Material material) { materials.Add(material); }

    void LateUpdate()
    {
        if (!isEnable)
        {
            if (ghosts.Count > 0) ghosts.RemoveAt(0);
            return;
        }
        if (frame++ % System.Math.Max(1, spacing) != 0) return;
        ghosts.Add(new Ghost
        {
            position = transform.position,
            rotation = transform.rotation,
            scale = transform.localScale,
            material = materials.Count > 0 ? materials[made++ % materials.Count] : null,
            color = color,
        });
        while (ghosts.Count > trailSize) ghosts.RemoveAt(0);
    }
}
