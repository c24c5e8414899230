/*
 * Runs delayed and repeating callbacks. timerManager is a singleton created on first use that
 * survives scene loads. Each addTimer overload wraps the callback in a Timer, starts it and
 * returns the int from Task's start as the timer id, which cancelTimer passes to Task.remove.
 * Every FixedUpdate calls Task.updateAll, which drives each Timer's schedule check.
 */
using UnityEngine;

public class timerManager : MonoBehaviour
{
    private static timerManager instance;

    void Awake()
    {
    }

    public static timerManager GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("timerManager");
            instance = go.AddComponent(typeof(timerManager)) as timerManager;
            DontDestroyOnLoad(go);
        }
        return instance;
    }

    public int addTimer(float start, float interval, Timer.TimerCallback function, object userdata)
    {
        Timer timer = new Timer(start, interval, function, userdata);
        return timer.start();
    }

    public int addTimer(float start, float interval, Timer.TimerCallback function)
    {
        Timer timer = new Timer(start, interval, function, null);
        return timer.start();
    }

    /// <summary>
    /// An interval of 0 makes this a one-shot timer.
    /// </summary>
    public int addTimer(float start, Timer.TimerCallback function)
    {
        Timer timer = new Timer(start, 0, function, null);
        return timer.start();
    }

    public int addTimer(float start, Timer.TimerCallback function, object userdata)
    {
        Timer timer = new Timer(start, 0, function, userdata);
        return timer.start();
    }

    public void cancelTimer(int timerID)
    {
        Task.remove(timerID);
    }

    /// <summary>
    /// Timers are checked at the physics step rate, so a callback can run up to one fixed step
    /// after its due time.
    /// </summary>
    void FixedUpdate()
    {
        Task.updateAll();
    }
}

public class Timer : Task
{
    public delegate void TimerCallback(int timerID, object userData);

    private float _start;
    private float _interval;
    private TimerCallback _callback;
    private object _userdata;
    private float _next;

    public Timer(float start, float interval, TimerCallback function, object userdata)
    {
        _start = start;
        _interval = interval;
        _callback = function;
        _userdata = userdata;
        // The first due time counts from construction; built at Time.time 10 with start 2, the
        // timer is due at 12.
        _next = Time.time + _start;
    }

    /// <summary>
    /// Fires on the first update at or after _next. A repeating timer moves _next on from the due
    /// time rather than from now, so interval 0.5 fires at 12, 12.5, 13 without drift. A one-shot
    /// timer stops itself after its single call.
    /// </summary>
    protected override void onUpdate()
    {
        if (_next > Time.time)
        {
            return;
        }
        _callback(id, _userdata);
        if (_interval > 0)
        {
            _next += _interval;
        }
        else
        {
            this.stop();
        }
    }
}
