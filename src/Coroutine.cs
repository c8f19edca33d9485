/*
 * Runs iterator coroutines without a MonoBehaviour. Each dispatched routine keeps a stack of
 * IEnumerators, and Update steps every live routine once per call. Yielding another IEnumerator
 * pushes it and runs it straight away, so a finished nested routine resumes its parent in the same
 * step. Any other yield becomes a waiting predicate, first tested on a later frame. An exception
 * or a destroyed owner ends the routine and hands onError to Scheduler.Call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 协程服务：不依附 MonoBehaviour 的协程，由 Scheduler 每帧驱动；
/// 指定了 owner 的协程在 owner 销毁后停止
/// </summary>
public class Coroutine
{
    static List<Coroutine> services = new List<Coroutine>();

    Stack<IEnumerator> stack = new Stack<IEnumerator>();
    GameObject owner;
    bool hasOwner;
    Action onError;
    Func<bool> waiting;
    int yieldFrame;

    public static void DispatchService(IEnumerator routine, GameObject owner = null, Action onError = null)
    {
        Coroutine c = new Coroutine();
        c.stack.Push(routine);
        c.owner = owner;
        c.hasOwner = owner != null;
        c.onError = onError;
        services.Add(c);
        // 和 Unity 的 StartCoroutine 一样，立即执行到第一个 yield
        if (!c.Step())
        {
            services.Remove(c);
        }
    }

    /// <summary>
    /// A failure reaches onFinish as false; normal completion does not call it.
    /// </summary>
    public static void DispatchService(IEnumerator routine, GameObject owner, Action<bool> onFinish, string name)
    {
        DispatchService(routine, owner, onFinish == null ? null : (Action)delegate() { onFinish(false); });
    }

    public static void Update()
    {
        // Iterates a snapshot, so a routine dispatched or removed during the loop does not break
        // enumeration; one dispatched here has already stepped once.
        foreach (Coroutine c in services.ToArray())
        {
            if (!c.Step())
            {
                services.Remove(c);
            }
        }
    }

    // 返回 false 表示协程已结束
    bool Step()
    {
        while (true)
        {
            // A destroyed Unity owner compares equal to null, so the routine ends through
            // Fail(null) without logging anything.
            if (hasOwner && owner == null)
            {
                Fail(null);
                return false;
            }
            if (waiting != null)
            {
                // Example: after a yield in frame 10, any further Step in frame 10 keeps waiting,
                // and from frame 11 the predicate decides.
                if (Time.frameCount <= yieldFrame || waiting())
                {
                    return true;
                }
                waiting = null;
            }
            IEnumerator top = stack.Peek();
            bool more;
            try
            {
                more = top.MoveNext();
            }
            catch (Exception e)
            {
                Fail(e);
                return false;
            }
            if (!more)
            {
                stack.Pop();
                if (stack.Count == 0)
                {
                    return false;
                }
                continue;
            }
            object y = top.Current;
            // CustomYieldInstruction is itself an IEnumerator, so it is kept out of the
            // nested-routine path and waited on through keepWaiting instead.
            if (y is IEnumerator && !(y is CustomYieldInstruction))
            {
                stack.Push((IEnumerator)y);
                continue;
            }
            // 等待的条件从下一帧起检查
            yieldFrame = Time.frameCount;
            if (y is CustomYieldInstruction)
            {
                CustomYieldInstruction c = (CustomYieldInstruction)y;
                waiting = delegate() { return c.keepWaiting; };
            }
            else
            {
                // If Wait returns null, the fallback predicate ends the wait on the first later
                // frame.
                waiting = UnityEngine.Coroutine.Wait(y) ?? delegate() { return false; };
            }
            return true;
        }
    }

    void Fail(Exception e)
    {
        if (e != null)
        {
            Debug.LogError(e);
        }
        if (onError != null)
        {
            Scheduler.Call(delegate() { onError(); });
        }
    }
}

/// <summary>
/// 按毫秒等待
/// </summary>
public class WaitForMSeconds : CustomYieldInstruction
{
    float end;

    public WaitForMSeconds(float ms)
    {
        // Uses unscaled real time; e.g. 500 ms ends half a second after construction.
        end = Time.realtimeSinceStartup + ms / 1000f;
    }

    public override bool keepWaiting
    {
        get { return Time.realtimeSinceStartup < end; }
    }
}
