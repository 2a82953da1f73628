/*
 * Keeps a camera rig tied vertically to a target. One frame after enable it records the starting
 * offset and start position, then runs either a per-frame copy of that offset or a fixed-step
 * clamp. In the fixed-step mode the camera moves only when the target leaves a vertical band, and
 * it never goes below where it started. CameraZoomIn pauses following and tweens the view in;
 * CameraIdentity tweens it back and resumes following once the move completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;


public class CameraFollow : MonoBehaviour
{
    public static CameraFollow Instance;

    public bool isFixedUpdate;
    [SerializeField] public Transform targetTrans;
    public Vector3 offsetPos;
    public Vector3 maxOffsetPos;

    Camera myCamera;
    
    Vector3 startPos;

    [HideInInspector] public new Transform transform;

    private void Awake()
    {
        Instance = this;
        transform = GetComponent<Transform>();
        myCamera = GetComponentInChildren<Camera>();
        
    }

    void OnEnable()
    {
        StartCoroutine(EnableNextFrame());
    }

    IEnumerator EnableNextFrame()
    {
        // Measuring one frame later means positions set in other scripts' Start are included in
        // the offset.
        yield return null;

        offsetPos = transform.position - targetTrans.position;

        maxOffsetPos = Vector3.zero;
        maxOffsetPos.y = 1f;
        maxOffsetPos.z = -10f;

        startPos = transform.position;
        
        if (isFixedUpdate) {
            StartCoroutine(FixedUpdateCorou());
        } else {
            StartCoroutine(LateUpdateCorou());
        }
    }

    IEnumerator LateUpdateCorou()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        while (true)
        {
            if (!isCameraFollowPause && !isPause)
                transform.position = targetTrans.position + offsetPos;
            yield return wait;
        }
    }

    IEnumerator FixedUpdateCorou()
    {
        WaitForFixedUpdate wait = new WaitForFixedUpdate();

        while (true)
        {
            if (isCameraFollowPause)
            {
                yield return wait;
                continue;
            }
            if (isPause)
            {
                yield return wait;
                continue;
            }
            Vector3 gap = transform.position - targetTrans.position;
            // Gap is camera height minus target height: below 1 the camera snaps to target+1, and
            // above the starting offset it snaps to target+offset; with offset 4 and the target at
            // 5, the camera stays between y 6 and 9.
            if (gap.y < maxOffsetPos.y)
            {
                var pos = transform.position;
                pos.y = targetTrans.position.y + maxOffsetPos.y;

                transform.position = pos;
            }
            else if (gap.y > offsetPos.y)
            {
                var pos = transform.position;
                pos.y = targetTrans.position.y + offsetPos.y;

                transform.position = pos;
            }

            if (transform.position.y < startPos.y)
            {
                var pos = transform.position;
                pos.y = startPos.y;

                transform.position = pos;
            }

            yield return wait;
        }
    }

    public bool isPause;
    bool isCameraFollowPause;
    
    public void CameraZoomIn()
    {
        isCameraFollowPause = true;
        myCamera.DOOrthoSize(7, 0.3f);
        // Moves 1.5 units down relative to the current position; CameraIdentity kills this tween
        // before restoring.
        transform.DOMoveY(-1.5f, 0.3f).SetRelative(true);
    }
    public void CameraIdentity()
    {
        transform.DOKill();
        myCamera.DOKill();

        var pos = transform.position;
        pos.y = targetTrans.position.y + offsetPos.y;
        transform.rotation = Quaternion.identity;
        transform.DOMove(pos, 0.15f).OnComplete(() => {
            isCameraFollowPause = false;
        });
        myCamera.DOOrthoSize(8, 0.15f);
    }

}
