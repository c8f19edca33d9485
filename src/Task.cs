/// <summary>
/// 回调任务：定时器到时、dbase 字段变化时执行
/// </summary>
public class Task
{
    public delegate void TaskFunc(object para, object[] list);
    TaskFunc func;

    public Task(TaskFunc func)
    {
        this.func = func;
    }

    public void Run(object para, params object[] list)
    {
        // func is handed to Scheduler.Call rather than called here.
        Scheduler.Call(delegate()
        {
            func(para, list);
        });
    }
}
