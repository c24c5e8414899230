using System.Collections.Generic;

/// <summary>
/// 任务基类：timerManager 的 Timer 由此派生。start() 注册任务，updateAll() 逐个调用 onUpdate()。
/// </summary>
public abstract class Task
{
    private static int nextId;
    private static readonly List<Task> tasks = new List<Task>();

    public int id;

    public int start()
    {
        id = ++nextId;
        tasks.Add(this);
        return id;
    }

    public void stop()
    {
        remove(id);
    }

    public static void remove(int id)
    {
        tasks.RemoveAll(t => t.id == id);
    }

    /// <summary>
    /// Runs over a copy, so a callback may add or remove tasks; a task removed earlier in the same
    /// pass is skipped.
    /// </summary>
    public static void updateAll()
    {
        foreach (Task t in tasks.ToArray())
        {
            if (tasks.Contains(t))
            {
                t.onUpdate();
            }
        }
    }

    protected abstract void onUpdate();
}
