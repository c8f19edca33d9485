/*
 * Drives the tween components and iTween calls frame by frame through Engine, checking their
 * values at chosen moments. Each test builds its objects inactive with Make, sets the fields a
 * prefab would carry, then activates them and advances time with Engine.Frame or Run. The
 * constructor and Dispose reset Engine around each test, so frames and tweens from one test do not
 * carry into the next. Probe receives the callbacks iTween sends by method name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The tween effects on plain objects: components get their inspector values while the object is
    /// inactive, as Unity loads a prefab, then the object wakes and the frames run.</summary>
    public class EffectTests : System.IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test; Dispose
        /// repeats it afterwards.
        /// </summary>
        public EffectTests() { Engine.Reset(); }
        public void Dispose() { Engine.Reset(); }

        static void Run(float seconds)
        {
            // Runs one frame per frameTime step while the running sum stays below seconds. With a
            // frameTime of 0.25, Run(1) runs four frames, at t = 0, 0.25, 0.5 and 0.75, and Run(0)
            // runs none.
            for (float t = 0; t < seconds; t += Engine.frameTime) Engine.Frame();
        }

        static GameObject Make(string name, Vector3 scale, params System.Type[] components)
        {
            GameObject go = new GameObject(name);
            // Deactivated before anything else, so the scale, the components and any fields a test
            // sets before SetActive(true) are all in place when the components wake.
            go.SetActive(false);
            go.transform.localScale = scale;
            foreach (System.Type t in components) go.AddComponent(t);
            return go;
        }

        [Fact]
        public void LineAnimGrowsFromFactorOrToDestLongWithOvershoot()
        {
            GameObject grow = Make("grow", new Vector3(2, 1, 1), typeof(LineAnim));
            GameObject stretch = Make("stretch", new Vector3(2, 1, 1), typeof(LineAnim));
            stretch.GetComponent<LineAnim>().destLong = 5;
            stretch.GetComponent<LineAnim>().type = iTween.EaseType.linear;
            grow.SetActive(true);
            stretch.SetActive(true);
            float highest = 0;
            // The largest x over the first nine frames must pass 2, the overshoot that the default
            // ease of grow has to show.
            for (int i = 0; i < 9; i++) { Engine.Frame(); highest = Mathf.Max(highest, grow.transform.localScale.x); }
            // Nine frames into the linear stretch from 2 to 5, x must lie within 0.3 of the middle
            // value 3.5.
            Assert.InRange(stretch.transform.localScale.x, 3.2f, 3.8f);
            Run(1);
            Assert.True(highest > 2f, "easeOutBack overshoots the end scale");
            Assert.Equal(new Vector3(2, 1, 1), grow.transform.localScale);
            Assert.Equal(new Vector3(5, 1, 1), stretch.transform.localScale);
            Assert.Null(grow.GetComponent<iTween>());
        }

        [Fact]
        public void MoveAnimEndsAtDestPosInLocalOrWorldSpace()
        {
            GameObject parent = new GameObject("parent");
            parent.transform.position = new Vector3(5, 5, 0);
            GameObject local = Make("local", Vector3.one, typeof(MoveAnim));
            GameObject world = Make("world", Vector3.one, typeof(MoveAnim));
            // Both get the parent at (5, 5, 0). The position of local is set after parenting, so
            // (10, 0, 0) is relative to that parent.
            local.transform.parent = world.transform.parent = parent.transform;
            local.transform.localPosition = new Vector3(10, 0, 0);
            local.GetComponent<MoveAnim>().destPos = new Vector3(0, 100, 0);
            world.GetComponent<MoveAnim>().destPos = new Vector3(50, 50, 0);
            world.GetComponent<MoveAnim>().isWorld = true;
            local.SetActive(true);
            world.SetActive(true);
            Run(1);
            // destPos is a local position for local and a world position for world. World ends at
            // (50, 50, 0), which is (45, 45, 0) under the parent.
            Assert.Equal(new Vector3(10, 0, 0), local.GetComponent<MoveAnim>().orginPos);
            Assert.Equal(new Vector3(0, 100, 0), local.transform.localPosition);
            Assert.Equal(new Vector3(50, 50, 0), world.transform.position);
        }

        [Fact]
        public void PopupAnimPopsToItsScaleOrShrinksWhenReverted()
        {
            GameObject pop = Make("pop", new Vector3(2, 2, 2), typeof(PopupAnim));
            GameObject shrink = Make("shrink", new Vector3(2, 2, 2), typeof(PopupAnim));
            shrink.GetComponent<PopupAnim>().isRevert = true;
            pop.SetActive(true);
            shrink.SetActive(true);
            // One frame in, pop shows unit scale rather than its own (2, 2, 2), which it reaches
            // by the end. The reverted one runs the other way and ends at unit scale.
            Engine.Frame();
            Assert.Equal(new Vector3(1, 1, 1), pop.transform.localScale);
            Run(1);
            Assert.Equal(new Vector3(2, 2, 2), pop.transform.localScale);
            Assert.Equal(new Vector3(1, 1, 1), shrink.transform.localScale);
        }

        [Fact]
        public void MagicItemAnimStaysFaintAndLargeUntilItsDelayThenSettles()
        {
            GameObject icon = Make("icon", Vector3.one, typeof(UISprite), typeof(MagicItemAnim));
            icon.SetActive(true);
            // Two frames let the component start. Through its delay the sprite holds alpha 0.1 at
            // double size, and within a second it settles at alpha 1 and unit scale.
            Engine.Frame();
            Engine.Frame();
            Assert.Equal(0.1f, icon.GetComponent<UISprite>().alpha);
            Assert.Equal(new Vector3(2, 2, 2), icon.transform.localScale);
            Run(1);
            Assert.Equal(1f, icon.GetComponent<UISprite>().alpha);
            Assert.Equal(Vector3.one, icon.transform.localScale);
        }

        [Fact]
        public void CrossAnimEffectShowsTheSpriteOnStartAfterItsDelay()
        {
            GameObject head = Make("head", Vector3.one, typeof(UISprite), typeof(CrossAnimEffect));
            head.GetComponent<UISprite>().alpha = 0;
            head.SetActive(true);
            // At 0.3 s the delay is still running, so the sprite stays hidden at double size; by 1
            // s in all it is shown at unit scale.
            Run(0.3f);
            Assert.Equal(0f, head.GetComponent<UISprite>().alpha);
            Assert.Equal(new Vector3(2, 2, 2), head.transform.localScale);
            Run(0.7f);
            Assert.Equal(1f, head.GetComponent<UISprite>().alpha);
            Assert.Equal(Vector3.one, head.transform.localScale);
        }

        [Fact]
        public void MagicRollerBouncesAlphaBetweenMinAndMaxWhileRotating()
        {
            new GameObject("Scheduler").AddComponent<Scheduler>();
            GameObject magic = Make("magic", Vector3.one, typeof(UISprite), typeof(MagicRoller));
            MagicRoller roller = magic.GetComponent<MagicRoller>();
            roller.internalValue = 0.05f;
            roller.rollSpeed = 90;
            magic.SetActive(true);
            List<float> alphas = new List<float>();
            for (int i = 0; i < 30; i++) { Engine.Frame(); alphas.Add(magic.GetComponent<UISprite>().alpha); }
            // bottom is the first frame with alpha at 0.5 or less and must fall in frames 5 to 15.
            // Alpha must not drop below 0.45 and must climb back to exactly 1 afterwards, while
            // rollSpeed 90 turns z by 90 degrees, give or take 4.
            int bottom = alphas.FindIndex(a => a <= 0.5f);
            Assert.InRange(bottom, 5, 15);
            Assert.InRange(alphas.Min(), 0.45f, 0.5f);
            Assert.Contains(1f, alphas.Skip(bottom));
            Assert.InRange(magic.transform.localEulerAngles.z, 90 - 4, 90 + 4);
        }

        /// <summary>
        /// Its private methods are reached only by the names passed to iTween; each records what it
        /// got.
        /// </summary>
        class Probe : MonoBehaviour
        {
            public int starts, completes, completeArg;
            public readonly List<float> values = new List<float>();
            void Started() { starts++; }
            void Step(float v) { values.Add(v); }
            void Done(int n) { completes++; completeArg = n; }
        }

        [Fact]
        public void ValueToWaitsItsDelayThenRunsItsTimeAndCompletesOnce()
        {
            GameObject go = new GameObject("tweened");
            Probe probe = go.AddComponent<Probe>();
            Probe other = new GameObject("other").AddComponent<Probe>();
            // Runs linear from 0 to 1 over 1 s, after a 0.5 s delay. onstart and onupdate reach
            // the tweened object, while oncomplete with 7 goes to other through onCompleteTarget.
            // The keys are given in mixed casing.
            iTween.ValueTo(go, iTween.Hash("from", 0f, "to", 1f, "delay", 0.5f, "time", 1f, "easeType", iTween.EaseType.linear,
                "onstart", "Started", "onupdate", "Step", "oncomplete", "Done", "onCompleteTarget", other.gameObject, "oncompleteparams", 7));
            Run(0.45f);
            Assert.Equal(0, probe.starts);
            Assert.Empty(probe.values);
            // At 1.0 s in all, halfway through the run, the last value is near 0.5 and every value
            // so far has only risen.
            Run(0.55f);
            Assert.Equal(1, probe.starts);
            Assert.InRange(probe.values.Last(), 0.45f, 0.55f);
            Assert.Equal(probe.values.OrderBy(v => v), probe.values);
            // At 1.4 s the run has not ended. By 2.0 s it ends on exactly 1, completes once on
            // other with 7 and never on the tweened object, and removes its iTween.
            Run(0.4f);
            Assert.Equal(0, other.completes);
            Run(0.6f);
            Assert.Equal(1f, probe.values.Last());
            Assert.Equal(1, other.completes);
            Assert.Equal(7, other.completeArg);
            Assert.Equal(0, probe.completes);
            Assert.Null(go.GetComponent<iTween>());
        }

        [Fact]
        public void CallBackLaterCallsOnCompleteOnceAfterItsTime()
        {
            Probe probe = new GameObject("later").AddComponent<Probe>();
            // With no target given, the callback lands on the object itself with 3: not by 0.3 s,
            // and exactly once by 1.3 s.
            iTween.CallBackLater(probe.gameObject, iTween.Hash("time", 0.4f, "onComplete", "Done", "onCompleteParams", 3));
            Run(0.3f);
            Assert.Equal(0, probe.completes);
            Run(1);
            Assert.Equal(1, probe.completes);
            Assert.Equal(3, probe.completeArg);
        }
    }
}
