using UnityEngine;

/// <summary>
/// 월드 스테이지 컨트롤러
/// </summary>
public class StageInfo : MonoBehaviour
{
    public Color bgColor = Color.white;

    #region Spawn

    /// <summary>
    /// 첫 번째 스테이지 일반 건물 생성
    /// </summary>
    public virtual void SpawnFirstNormal()
    {
    }

    /// <summary>
    /// 첫 번째 스테이지 특수 건물 생성
    /// </summary>
    public virtual void SpawnFirstSpecial()
    {
    }

    /// <summary>
    /// 두 번째 스테이지 일반 건물 생성
    /// </summary>
    public virtual void SpawnSecondNormal()
    {
    }

    /// <summary>
    /// 두 번째 스테이지 특수 건물 생성
    /// </summary>
    public virtual void SpawnSecondSpecial()
    {
    }

    /// <summary>
    /// 세 번째 스테이지 일반 건물 생성
    /// </summary>
    public virtual void SpawnThirdNormal()
    {
    }

    /// <summary>
    /// 세 번째 스테이지 특수 건물 생성
    /// </summary>
    public virtual void SpawnThirdSpecial()
    {
    }

    /// <summary>
    /// 보스 스테이지 건물 생성
    /// </summary>
    public virtual void SpawnBoss()
    {
    }

    #endregion

}
