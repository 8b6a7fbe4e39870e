// Small working replacement for the DOTween plug-in (DG.Tweening): only Transform.DOScale, which
// scales a transform linearly to its end value over the time, on the player loop.
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        class TweenRunner : MonoBehaviour { }

        static TweenRunner runner;

        public static void DOScale(this Transform target, Vector3 endValue, float duration)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            runner.StartCoroutine(Scale(target, endValue, duration));
        }

        static IEnumerator Scale(Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            for (float t = 0; t < duration && target != null; t += Time.deltaTime)
            {
                target.localScale = Vector3.Lerp(from, endValue, t / duration);
                yield return null;
            }
            if (target != null) target.localScale = endValue;
        }
    }
}
