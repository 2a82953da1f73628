/*
 * Each LateUpdate shows PlayerInfo's remaining reward-video cooldown for rewardType and invokes
 * overEvent, which fires again on every frame the text stays "00:00".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShowAdsDiamondCoolTimeText : MonoBehaviour
{
    [SerializeField]
    private Text myText;
    [SerializeField]
    private ERewardVideo rewardType;
    public UnityEvent overEvent;

    void Awake()
    {
        // Falls back to a Text on this same object.
        if (myText == null)
        {
            myText = GetComponent<Text>();
        }
    }
    void LateUpdate()
    {
        string leftCoolTime = PlayerInfo.Instance.GetRewardVideoLeftCoolTime(rewardType);
        myText.text = leftCoolTime;
        if (leftCoolTime == "00:00")
        {
            overEvent.Invoke();
        }
    }
}
