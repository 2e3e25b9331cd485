/*
 * Frame-driven scheduling of composable actions: each Action exposes Update, IsFinished, Reset,
 * Pause and Resume, and the composites forward these calls to their children, ActionSequence to
 * one child at a time and ActionParallel to all at once. The Timer holds the running actions,
 * copies Time.time into timeTick on each Update, then updates unfinished actions and drops
 * finished ones. The time-based actions read that shared timeTick, so Timer.Update must run every
 * frame for them to advance. Event and DefaultHandle pair a GameEventType with its arguments and
 * pass them to a delegate.
 */
using UnityEngine;  
using System;
using System.Collections.Generic;  
  
namespace DortaLix
{
    public class Event
    {
        public GameEventType type;
        public object[] args;
        public Event(GameEventType type, object[] args)
        {
            this.type = type;
            this.args = args;
        }
    }
    /// <summary>
    /// Adapts a plain EventHandleDelegate to EventHandle; OnEvent unpacks an Event into
    /// HandleEvent, and a null delegate makes both calls do nothing.
    /// </summary>
    public class DefaultHandle : EventHandle
    {
        public EventHandleDelegate handle;
        public GameEventType type;
        public DefaultHandle(GameEventType type, EventHandleDelegate h)
        {
            this.type = type;
            this.handle = h;
        }
        public void HandleEvent(GameEventType e, object[] args)
        {
            if (handle != null)
                handle(e, args);
        }
        public void OnEvent(Event e)
        {
            HandleEvent(e.type, e.args);
        }
    }
    // Action.  
    public class Action
    {
        #region Delegate define
        public delegate void Func();
        public delegate void TimeFunc(float tempTime);
        #endregion Delegate define

        #region Constructors and Destructors

        public Action()
        {
        }

        #endregion Constructors and Destructors

        #region Methods
        public virtual void Reset()
        {

        }
        public virtual void Update()
        {

        }

        /// <summary>
        /// Returning true means a bare Action counts as done at once, so Timer drops it and
        /// composites skip it.
        /// </summary>
        public virtual bool IsFinished()
        {
            return true;
        }

        public virtual void Pause()
        {

        }
        public virtual void Resume()
        {

        }
        #endregion Methods
    }

    //顺序组合  
    public class ActionSequence : Action
    {
        /// <summary>
        /// Live queue: the head is the running child and is removed once it has finished.
        /// </summary>
        public List<Action> actions = new List<Action>();
        /// <summary>
        /// Copy of the constructor's actions that Reset uses to refill the queue.
        /// </summary>
        public List<Action> orgin = new List<Action>();

        #region 字段  
        public bool isPaused;
        #endregion

        #region Constructors and Destructors

        public ActionSequence(params Action[] actions)
        {
            this.actions.AddRange(actions);
            this.orgin.AddRange(actions);
        }

        #endregion Constructors and Destructors

        #region Methods

        /// <summary>
        /// Each tick either removes a finished head or updates the current head, never both, so a
        /// finished child costs one extra tick: an ActionFunc at the head runs on tick 1, is
        /// removed on tick 2, and the next child first updates on tick 3.
        /// </summary>
        public override void Update()
        {
            if (isPaused) return;
            if (actions.Count > 0)
            {
                if (actions[0].IsFinished())
                {
                    actions.RemoveAt(0);
                }
                else
                {
                    actions[0].Update();
                }
            }
        }

        public override bool IsFinished()
        {
            return actions.Count == 0;
        }

        /// <summary>
        /// Refills the queue from orgin in order and resets each child, so a finished sequence can
        /// run again from its first step.
        /// </summary>
        public override void Reset()
        {
            actions.Clear();
            foreach (Action a in orgin)
            {
                actions.Add(a);
            }
            foreach (Action a in actions)
            {
                a.Reset();
            } 
        }
        /// <summary>
        /// Only children still queued are paused; children already removed are left alone.
        /// </summary>
        public override void Pause()
        {
            isPaused = true;
            foreach (Action a in actions)
            {
                a.Pause();
            }
        }
        public override void Resume()
        {
            isPaused = false;
            foreach (Action a in actions)
            {
                a.Resume();
            }
        }
        #endregion Methods
    }
    //复合并行  
    public class ActionParallel : Action
    {
        #region 字段
        public List<Action> actions = new List<Action>();
        public bool isPaused;

        #endregion

        #region Constructors and Destructors

        public ActionParallel(params Action[] actions)
        {
            this.actions.AddRange(actions);
        }

        #endregion Constructors and Destructors

        #region Methods

        public override void Update()
        {
            if (isPaused) return;
            foreach (Action a in actions)
            {
                if (!a.IsFinished())
                {
                    a.Update();
                }
            }
        }

        /// <summary>
        /// Done only when every child reports finished; an empty parallel is finished immediately.
        /// </summary>
        public override bool IsFinished()
        {
            foreach (Action a in actions)
            {
                if (!a.IsFinished())
                {
                    return false;
                }
            }
            return true;
        }
        public override void Reset()
        {
            foreach (Action a in actions)
            {
                a.Reset();
            }
        }

        public override void Pause()
        {
            isPaused = true;
            foreach (Action a in actions)
            {
                a.Pause();
            }
        }

        public override void Resume()
        {
            isPaused = false;
            foreach (Action a in actions)
            {
                a.Resume();
            }
        }
        #endregion Methods
    }
    //功能行为：执行一次遍返回完成  
    public class ActionFunc : Action
    {
        public Func func;
        #region 字段
        public bool isFinished;
        public bool isPaused;
        #endregion

        #region Constructors and Destructors

        public ActionFunc(Func func)
        {
            this.func = func;
        }

        #endregion Constructors and Destructors

        #region Methods

        public override bool IsFinished()
        {
            return isFinished;
        }

        /// <summary>
        /// Sets isFinished before invoking func, so the callback runs at most once until Reset
        /// clears the flag.
        /// </summary>
        public override void Update()
        {
            if (isPaused) return;
            if(!isFinished)
            {
                isFinished = true;
                if (this.func != null)
                {
                    this.func();
                }
            }
        }
        public override void Reset()
        {
            isFinished = false;
        }

        public override void Pause()
        {
            isPaused = true;
        }

        public override void Resume()
        {
            isPaused = false;
        }
        #endregion Methods
    }
    //基于帧的函数实现  
    public class ActionTimerTickFunc : Action
    {
        public TimeFunc func;
        public Func endfunc;
        #region 公共字段  
        public bool isFinished;
        public bool isPaused;
        public float delay; //等待时长  
        public float timeStart;//开始计时  
        public float timePause;
        public float delta = 1;
        /// <summary>
        /// False until the first unpaused Update, which restarts timeStart so that time spent
        /// waiting before the first tick does not count.
        /// </summary>
        private bool started;
        #endregion


        #region Constructors and Destructors

        public ActionTimerTickFunc(float time)
        {
            this.delay = time;
            timeStart = Singleton<Timer>.Instance.timeTick;
        }

        public ActionTimerTickFunc(float time, TimeFunc func, Func endfunc) : this(time)
        {
            this.func = func;
            this.endfunc = endfunc;
            this.isFinished = false;
            this.isPaused = false;
            delta = 1;
        }

        public void Restart(float time)
        {
            this.delay = time;
            timeStart = Singleton<Timer>.Instance.timeTick;
            this.isFinished = false;
            this.isPaused = false;
            delta = 1;
        }
        /// <summary>
        /// Changes only delay, start tick and callbacks; isFinished, isPaused and delta keep their
        /// values, unlike the one-argument overload.
        /// </summary>
        public void Restart(float time, TimeFunc func, Func endfunc)
        {
            this.delay = time;
            timeStart = Singleton<Timer>.Instance.timeTick;
            this.func = func;
            this.endfunc = endfunc;
        }
        #endregion Constructors and Destructors


        #region Methods

        public override bool IsFinished()
        {
            return isFinished;
        }

        public override void Update()
        {
            if (isPaused) return;
            if (!started)
            {
                timeStart = Singleton<Timer>.Instance.timeTick;
                started = true;
            }
            //delta 是距离结束的时间  
            delta = delay + timeStart - Singleton<Timer>.Instance.timeTick;
            // While delta is positive, func receives the remaining seconds; on the first tick
            // where delta reaches zero or below, isFinished is set, func is skipped and endfunc
            // runs once. Example: timeStart 10 and delay 3 give func 1.5 at tick 11.5, and at tick
            // 13 endfunc fires.
            if(!isFinished)
            {
                if (delta <= 0 && isFinished == false)
                    isFinished = true;
                if (!isFinished)
                {
                    if (this.func != null)
                    {
                        this.func(delta);
                    }
                }
                else
                {
                    if (endfunc != null)
                    {
                        endfunc();
                    }
                }
            }
        }

        /// <summary>
        /// Moves the start forward by one delay instead of reading the current tick, so a repeat
        /// counts from where the previous run ended: with timeStart 10 and delay 3 the next run
        /// counts from 13.
        /// </summary>
        public override void Reset()
        {
            //这里有个小问题，就是Update的事件与实际不完全符合，也就是有误差  
            this.timeStart += delay;
            isFinished = false;
        }

        public override void Pause()
        {
            this.timePause = Singleton<Timer>.Instance.timeTick;
            isPaused = true;
        }

        /// <summary>
        /// The local delta is the time elapsed before Pause, not the field. Shifting timeStart
        /// keeps that elapsed time and excludes the paused interval: started at 10, paused at 12
        /// and resumed at 20 gives timeStart 18, so with delay 5 the end moves from 15 to 23.
        /// </summary>
        public override void Resume()
        {
            if (!isPaused) return;
            var delta = timePause - timeStart;
            timeStart = Singleton<Timer>.Instance.timeTick - delta;
            isPaused = false;
        }
        #endregion Methods
    }
    //替代WaitForEndOfFrame,于WaitForSeconds接近
    public class ActionDelayFrame : Action
    {
        private Func fun;
        private int delayFrameCount;
        private bool ispause = false;
        private int currentFrame;
        private bool isFinished = false;

        public ActionDelayFrame(int frameCount, Func f)
        {
            fun = f;
            delayFrameCount = frameCount;
            currentFrame = 0;
        }
        /// <summary>
        /// Counts only unpaused Updates and fires once the count exceeds delayFrameCount, so with
        /// frameCount 2 the callback runs on the third Update.
        /// </summary>
        public override void Update()
        {
            if (ispause)
                return;
            if (!IsFinished())
            {
                currentFrame++;
                if (currentFrame > delayFrameCount)
                {
                    isFinished = true;
                    if (fun != null)
                        fun();
                }
            }
        }

        /// <summary>
        /// Reset is inherited from Action and does nothing, so once it has fired this action stays
        /// finished.
        /// </summary>
        public override bool IsFinished()
        {
            return isFinished;
        }

        public override void Pause()
        {
            ispause = true;
        }
        public override void Resume()
        {
            ispause = false;
        }
    }
    /// <summary>
    /// Fires its callback on the first unpaused Update after DateTime.Now passes setTime; pausing
    /// only skips the checks and does not move the target.
    /// </summary>
    public class ActionDelayToTime : Action
    {
        private Func fun;
        private DateTime setTime;
        private bool ispause = false;
        private bool isFinished = false;

        public ActionDelayToTime(DateTime d, Func f)
        {
            fun = f;
            setTime = d;
        }
        public override void Update()
        {
            if (ispause)
                return;
            if (!IsFinished())
            {
                if (DateTime.Now > setTime)
                {
                    isFinished = true;
                    if (fun != null)
                        fun();
                }
            }
        }

        public override bool IsFinished()
        {
            return isFinished;
        }

        public override void Pause()
        {
            ispause = true;
        }
        public override void Resume()
        {
            ispause = false;
        }
    }
    // 定时器  
    public class Timer : Singleton<Timer>
    {
        /// <summary>
        /// Refreshed from Time.time at the start of each Update and read by the timed actions.
        /// </summary>
        public float timeTick;
        public List<Action> actions = new List<Action>();
        #region 构造和析构

        public Timer() { }
        #endregion

        #region 方法  
        //获取一个动作函数后重用  
        public void Run(Action a)
        {
            // Null and already running actions are ignored, so running one action twice does not
            // update it twice per frame.
            if (a != null && !actions.Contains(a))
                actions.Add(a);
        }
        public void Stop(Action a)
        {
            // Only removes the action; it is neither paused nor reset and can be passed to Run
            // again.
            if (a != null && actions.Contains(a))
                actions.Remove(a);
        }
        public void Update()
        {
            timeTick = Time.time;
            for (int i = 0; i < actions.Count; i++)
            {
                // An action that finishes during its Update stays in the list until a later Update
                // removes it instead of updating it.
                if (!actions[i].IsFinished())
                    actions[i].Update();
                else
                    actions.RemoveAt(i);
            }
        }

        public void Pause()
        {
            foreach (Action a in actions)
            {
                a.Pause();
            }
        }
        public void Resume()
        {
            foreach (Action a in actions)
            {
                a.Resume();
            }
        }
        public void Pause(Action a)
        {
            // Logs a warning when the action is not in the list, but still pauses any non-null
            // action.
            if (!actions.Contains(a))
            {
                Util.LogWarning(a + "dont exsits,please check!");
            }
            if(a!=null)
            {
                a.Pause();
            }
        }
        public void Resume(Action a)
        {
            if (!actions.Contains(a))
            {
                Util.LogWarning(a + "dont exsits,please check!");
            }
            if(a!=null)
            {
                a.Resume();
            }
        }
        #endregion
    }  
  
}
