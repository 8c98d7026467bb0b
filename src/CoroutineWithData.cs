/*
 * Runs an enumerator as a coroutine on the owner and stores each yielded value in result, so after
 * yielding coroutine a caller reads the last one.
 */
using UnityEngine;
using System.Collections;
public class CoroutineWithData
{
    public Coroutine coroutine { get; private set; }
    public object result;
    IEnumerator target;
    public CoroutineWithData(MonoBehaviour owner, IEnumerator target)
    {
        this.target = target;
        this.coroutine = owner.StartCoroutine(Run());
    }

    IEnumerator Run()
    {
        while (target.MoveNext())
        {
            result = target.Current;
            yield return result;
        }
    }
}
