// Small working replacements of two outside libraries: LeanTween (tweens of a value, a position or a scale,
// delayed calls, advanced by Time.deltaTime once a frame by Engine) and EnhancedScroller
// (EnhancedUI.EnhancedScroller: a list of cell views asked from its delegate and laid out one under another).
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr {
    internal GameObject target;
    internal Vector3 from, to;
    internal float time, passed;
    internal Action<Vector3> set;
    internal Action<float> onUpdate;
    internal Action onComplete;
    internal Func<float, float> ease = t => t;

    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setEaseOutBounce() { ease = OutBounce; return this; }
    public LTDescr setEaseInBounce() { ease = t => 1 - OutBounce(1 - t); return this; }

    static float OutBounce(float t) {
        if (t < 1 / 2.75f) return 7.5625f * t * t;
        if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    /// <summary>Advances the tween; true once it has run its time.</summary>
    internal bool Step(float deltaTime) {
        passed += deltaTime;
        float t = time > 0 ? Math.Min(1, passed / time) : 1;
        Vector3 v = from + (to - from) * ease(t);
        set?.Invoke(v);
        onUpdate?.Invoke(v.x);
        return t >= 1;
    }
}

public static class LeanTween {
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(LTDescr tween) { tweens.Add(tween); return tween; }

    public static LTDescr value(float from, float to, float time) =>
        Add(new LTDescr { from = new Vector3(from, 0, 0), to = new Vector3(to, 0, 0), time = time });

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) =>
        Add(new LTDescr { target = gameObject, from = gameObject.transform.position, to = to, time = time, set = v => gameObject.transform.position = v });

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
        Add(new LTDescr { target = gameObject, from = gameObject.transform.localScale, to = to, time = time, set = v => gameObject.transform.localScale = v });

    public static LTDescr delayedCall(float delayTime, Action callback) => Add(new LTDescr { time = delayTime, onComplete = callback });

    public static void cancelAll() => tweens.Clear();

    internal static void Update(float deltaTime) {
        foreach (LTDescr tween in tweens.ToArray()) {
            if (!tweens.Contains(tween)) continue;
            if (!(tween.target is null) && !tween.target) { tweens.Remove(tween); continue; }
            if (tween.Step(deltaTime)) {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}

namespace EnhancedUI.EnhancedScroller {
    public interface IEnhancedScrollerDelegate {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour { }

    public class EnhancedScroller : MonoBehaviour {
        public IEnhancedScrollerDelegate Delegate;
        readonly List<EnhancedScrollerCellView> cells = new List<EnhancedScrollerCellView>();

        /// <summary>Makes one cell per row the delegate counts, named "Cell" and its index, each below the last.</summary>
        public void ReloadData() {
            // Every reload destroys the earlier cells and makes one cell view per row at once,
            // with no reuse. The EnhancedScroller library instead keeps only the visible cells and
            // recycles them as the list scrolls.
            foreach (EnhancedScrollerCellView cell in cells) Destroy(cell.gameObject);
            cells.Clear();
            float y = 0;
            for (int i = 0; i < Delegate.GetNumberOfCells(this); i++) {
                EnhancedScrollerCellView cell = Delegate.GetCellView(this, i, i);
                cell.name = "Cell" + i;
                cell.transform.position = transform.position - new Vector3(0, y, 0);
                y += Delegate.GetCellViewSize(this, i);
                cells.Add(cell);
            }
        }

        /// <summary>
        /// Always instantiates a new copy under the scroller, while the library's GetCellView first
        /// reuses a recycled cell of that prefab.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab) => Instantiate(cellPrefab, transform);
    }
}
