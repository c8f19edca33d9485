using System;
using System.Reflection;

public partial class ScriptM
{
    /// <summary>
    /// Runs the formula of that name (one of the private static methods of ScriptM) with args and
    /// hands its result back as T. A null result comes back as null, so callers asking for an
    /// LPCValue can test it. An unknown name, or a wrong number of arguments, throws.
    /// </summary>
    public static T Formula<T>(string name, params object[] args)
    {
        MethodInfo formula = typeof(ScriptM).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
        if (formula == null)
        {
            throw new MissingMethodException("未知公式：" + name);
        }
        args = args ?? new object[0];
        int count = formula.GetParameters().Length;
        if (args.Length != count)
        {
            throw new ArgumentException(string.Format("公式 {0} 要 {1} 个参数，给了 {2} 个", name, count, args.Length));
        }
        // DoNotWrapExceptions lets an exception thrown inside the formula reach the caller as it
        // is, not wrapped in a TargetInvocationException.
        return (T)formula.Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
