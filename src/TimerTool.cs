using UnityEngine;
using DebugTool;
using System.Collections.Generic;
using System;
using UnityTools.Base;

public class TimerTool : UnityInstanceBase<TimerTool>
{
    List<Timer> _timers = new List<Timer>();

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// 计时器
    /// </summary>
    public void Invoke(float waitTime, Action action,bool repeat=false)
    {
        _timers.Add(new Timer(waitTime, action,repeat));

    }

    private void FixedUpdate()
    {
        float fdt = Time.fixedDeltaTime;
        for (int i = 0; i < _timers.Count; i++)
        {
            Timer timer = _timers[i];
            if (timer.End)
            {
                // A one-shot timer is removed the step after it fires, since End is set inside its
                // own FixedUpdate; the index steps back so the timer that shifts into it still runs.
                _timers.Remove(timer);
                i--;
            }
            else
            {
                timer.FixedUpdate(fdt);
            }

        }
    }
    /// <summary>
    /// 移除计时器
    /// </summary>
    public void Remove(Action action)
    {
        for (int i = _timers.Count - 1; i >= 0; i--)
        {
            // Delegates match by target and method, so a fresh lambda with the same body will not
            // match.
            if (_timers[i].Action == action)
            {
                // Walks backwards so removing a timer does not skip the one after it.
                _timers.Remove(_timers[i]);
            }
        }
    }
    /// <summary>
    /// 清空所有计时器
    /// </summary>
    public void Clear()
    {
        _timers.Clear();
    }
}

public class Timer
{
    //等待时间
    float waitTime;
    //帮助等待时间
    float helpWaitTime;
    //需要重复
    bool repeat;
    //行为
    Action action;

    bool end;
    public Timer(float waitTime, Action action, bool repeat)
    {
        this.waitTime = waitTime;
        this.action = action;
        this.repeat = repeat;
    }
    /// <summary>
    /// 行为
    /// </summary>
    public Action Action
    {
        get
        {
            return action;
        }
    }
    /// <summary>
    /// 终止
    /// </summary>
    public bool End
    {
        get
        {
            return end;
        }
    }
    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="fdt">FixedUpdate间隔</param>
    public void FixedUpdate(float fdt)
    {
        // Time builds up in fixed steps, so firing is rounded up to the next step; wait 0.05 with
        // 0.02 steps fires at 0.06.
        helpWaitTime += fdt;
        if (helpWaitTime >= waitTime)
        {
            if (repeat)
            {
                // Subtracting rather than zeroing keeps the leftover, so a repeat does not drift;
                // a large step still fires only once per call.
                helpWaitTime -= waitTime;
                action();
            }
            else
            {
                // Marked ended before the action runs, so an exception in the action still leaves
                // the timer to be removed.
                end = true;
                action();
            }

        }
    }
}
