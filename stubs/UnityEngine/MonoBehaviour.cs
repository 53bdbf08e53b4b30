// Stand-in for Unity (UnityEngine): MonoBehaviour with coroutines and Invoke.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class YieldInstruction { }
public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
public class WaitForEndOfFrame : YieldInstruction { }
public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner; internal IEnumerator routine; internal string method;
    internal object wait; internal double until; internal int frame; internal bool done;
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);
    public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
    public Coroutine StartCoroutine(string methodName, object value)
    {
        MethodInfo m = Host.FindMethod(GetType(), methodName);
        if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
        var e = Host.Invoke(this, m, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
        return e == null ? null : Host.StartCoroutine(this, e, methodName);
    }
    public void StopCoroutine(string methodName) { Host.coroutines.ForEach(c => { if (c.owner == (object)this && c.method == methodName) c.done = true; }); Host.coroutines.RemoveAll(c => c.done); }
    public void StopCoroutine(IEnumerator routine) { Host.coroutines.ForEach(c => { if (c.owner == (object)this && c.routine == routine) c.done = true; }); Host.coroutines.RemoveAll(c => c.done); }
    public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; Host.coroutines.Remove(routine); }
    public void StopAllCoroutines() { Host.coroutines.ForEach(c => { if (c.owner == (object)this) c.done = true; }); Host.coroutines.RemoveAll(c => c.done); }

    public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending { owner = this, method = methodName, due = Time.t + time }); }
}
