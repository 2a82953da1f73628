using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    public float selfdestruct_in = 4.0f;

    void Start()
    {
        Destroy(gameObject, selfdestruct_in); // selfdestruct_in 초 후 게임 오브젝트는 삭제 됩니다.
    }
}
