/*
 * Extension method testing whether a component is assignable to type T.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTweenAnimationExtensions
	{
        public static bool IsSameOrSubclassOf<T>(this Component t){
            // A null component yields false.
            return t is T;
        }
	}
}
