using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Starts a coroutine whose state can be followed: Running until it ends (Done) or throws (Error,
/// logged).
/// </summary>
public static class CoroutineHelper
{
    public static Coroutine Create(MonoBehaviour owner, IEnumerator routine)
    {
        TrackedCoroutine task;
        return Create(owner, routine, out task);
    }

    public static Coroutine Create(MonoBehaviour owner, IEnumerator routine, out TrackedCoroutine task)
    {
        task = new TrackedCoroutine();
        return owner.StartCoroutine(task.Run(routine));
    }
}

public class TrackedCoroutine
{
    public TaskState state = TaskState.Init;

    internal IEnumerator Run(IEnumerator routine)
    {
        state = TaskState.Running;
        while (true)
        {
            object current;
            try
            {
                if (!routine.MoveNext())
                    break;
                current = routine.Current;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
                state = TaskState.Error;
                yield break;
            }
            yield return current;
        }
        state = TaskState.Done;
    }

    /// <summary>
    /// Waits until the coroutine has ended.
    /// </summary>
    public IEnumerator Get()
    {
        while (state == TaskState.Init || state == TaskState.Running)
            yield return null;
    }
}
