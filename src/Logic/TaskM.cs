/*
 * Task module whose Init only writes a trace line to the app log.
 */
namespace Logic
{
    public static class TaskM
    {
        public static void Init()
        {
            App.log.Trace("TaskM.cs", "初始化");
        }
    }
}
