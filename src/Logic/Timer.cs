/*
 * Keeps all pending one-shot timers in a static list. Update must be called every frame to fire
 * the timers whose real-time deadline has passed, removing each one before running its task with
 * its name. Delete drops pending timers by name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Logic
{
    /// <summary>
    /// 一次性定时器：到时执行任务后自动删除；同名定时器可用 Delete 取消
    /// </summary>
    public class Timer
    {
        static List<Timer> timers = new List<Timer>();
        static int nextId = 1;

        public int id;
        string name;
        float end;
        Task task;

        public Timer(string name, float seconds, Task task)
        {
            id = nextId++;
            this.name = name;
            this.task = task;
            end = Time.realtimeSinceStartup + seconds;
            timers.Add(this);
        }

        public static void Delete(string name)
        {
            // An empty or null name matches nothing, so unnamed timers can't be cancelled this
            // way.
            timers.RemoveAll(delegate(Timer t) { return !string.IsNullOrEmpty(name) && t.name == name; });
        }

        public static void Update()
        {
            // Iterates over a copy so tasks can add or delete timers. The Contains check skips any
            // timer deleted by an earlier task in the same pass.
            foreach (Timer t in timers.ToArray())
            {
                if (Time.realtimeSinceStartup < t.end || !timers.Contains(t))
                {
                    continue;
                }
                timers.Remove(t);
                t.task.Run(t.name);
            }
        }
    }
}
