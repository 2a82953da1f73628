/*
 * Fades in the character after 0.2 s, then each active canvas group in list order.
 */
using DG.Tweening;
using UnityEngine;

public class ScoreScene : MonoBehaviour
{
    [SerializeField]
    CanvasGroup[] canvasGroups;

    [SerializeField]
    CanvasGroup characterTrans;

    private void OnEnable()
    {
        characterTrans.alpha = 0;
        characterTrans.DOFade(1, 0.4f).SetDelay(0.2f);
        for (int i = 0; i < canvasGroups.Length; i++)
        {
            if (canvasGroups[i].gameObject.activeSelf == true)
            {
                canvasGroups[i].alpha = 0;
                // The delay grows with the index; index 2 starts at 0.9 + 2 × 0.15 = 1.2 s.
                // Inactive entries keep their slot in this spacing.
                canvasGroups[i].DOFade(1, 0.4f).SetDelay(0.9f + i * 0.15f);
            }
        }
    }
}
