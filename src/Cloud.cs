/*
 * Moves each cloud left at its own speed; past x -8 it jumps 16 right, looping clouds over x -8 to
 * 8.
 */
using UnityEngine;


public class Cloud : MonoBehaviour
{
    public CloudInfo[] clouds;

    void Update()
    {
        for (int i = 0; i < clouds.Length; ++i)
        {
            clouds[i].myTrans.position += clouds[i].moveSpeed * Time.deltaTime * Vector3.left;
            if (clouds[i].myTrans.position.x < -8f)
            {
                clouds[i].myTrans.position += new Vector3(16f, 0f, 0f);
            }
        }
    }
}
