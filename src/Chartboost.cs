/*
 * Static hooks that Scheduler and App call at startup, on focus changes and on destroy; their
 * bodies contain no statements, so each call returns at once.
 */
using UnityEngine;

public class Chartboost {
	static AndroidJavaClass agent;
    static string JAVA_CLASS = "com.wellevel.www.Wellevel";
    public static void Init(string id, string sign) {
    }

    public static void Start() {
    }

    public static void Stop() {
    }
    public static void Destroy() {
    }

    public static void BackPressed() {
    }
}
