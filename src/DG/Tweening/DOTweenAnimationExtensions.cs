/*
 * Adds an extension method that returns true when a component is of type T or a subclass of it; a
 * null component returns false.
 */
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        #region Class Members

	    //type 타입 확인 하고 bool로 리턴
        public static bool IsSameOrSubclassOf<T>(this Component t)
        {
            return t is T;
        }
        #endregion
    }
}
