/*
 * Runs move and scale tweens on scene objects. Each public call passes through launch, which adds
 * a new iTween component to the target and starts the tween at once. Move tweens clear older move
 * tweens on the same object, ease localPosition from its current value to the given axes, fire the
 * onStart, onUpdate and onComplete messages, and destroy their component when they finish. Scale
 * tweens run through ScaleTweenEnumerator, built from the same component and args.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// A tween component: each public call adds one to its target, which runs one tween there and then
/// removes itself.
/// </summary>
[Serializable]
public partial class iTween : MonoBehaviour
{
    public delegate float EaseFunction(float start, float end, float value);

    /// <summary>
    /// The time, delay and transition of a tween whose args lack them.
    /// </summary>
    private static readonly Hashtable scaleDefaults = new Hashtable { { "time", 1f }, { "delay", 0f }, { "transition", "linear" } };

    /// <summary>
    /// Holds "move" or "scale". checkForConflicts matches on this value.
    /// </summary>
    public string tweenType;
    public Hashtable tweenArgs;
    public bool inProgress;
    /// <summary>
    /// Maps a transition name to its easing function. Each component builds its own map, and it
    /// holds only "linear".
    /// </summary>
    public Hashtable TRANSITIONS;

    public iTween()
    {
        TRANSITIONS = new Hashtable { { "linear", new EaseFunction(linear) } };
    }

    public static void moveTo(GameObject target, Hashtable args)
    {
        // Carshower passes only "x" and "time", so y, z, delay and transition fall back to their
        // defaults.
        launch(target, args, "move", "to");
    }

    public static void scaleTo(GameObject target, Hashtable args)
    {
        launch(target, args, "scale", "to");
    }

    public static void scaleFrom(GameObject target, Hashtable args)
    {
        launch(target, args, "scale", "from");
    }

    public static void scaleBy(GameObject target, Hashtable args)
    {
        launch(target, args, "scale", "by");
    }

    public static void scaleAdd(GameObject target, Hashtable args)
    {
        launch(target, args, "scale", "add");
    }

    private static void launch(GameObject target, Hashtable args, string type, string method)
    {
        // This writes into the caller's own Hashtable, not into a copy.
        args["method"] = method;
        iTween tween = target.AddComponent<iTween>();
        tween.tweenType = type;
        tween.tweenArgs = args;
        // StartCoroutine steps the routine straight away up to its first yield. For a move, that
        // means conflicts are cleared before launch returns.
        tween.StartCoroutine(type == "move" ? tween.moveTween() : new ScaleTweenGenerator.ScaleTweenEnumerator(tween, args));
    }

    /// <summary>
    /// Removes the target's other tweens of this type, so that the newest one wins.
    /// </summary>
    public void checkForConflicts(string type)
    {
        foreach (iTween other in gameObject.GetComponents<iTween>())
            if (other != this && other.tweenType == type)
                Destroy(other);
    }

    public float linear(float start, float end, float value)
    {
        // For example, linear(0, -640, 0.5) gives -320.
        return start + (end - start) * value;
    }

    public void tweenStart(Hashtable args)
    {
        callBack(args, "onStart");
    }

    public void tweenUpdate(Hashtable args)
    {
        callBack(args, "onUpdate");
    }

    public void tweenComplete(Hashtable args)
    {
        callBack(args, "onComplete");
    }

    private void callBack(Hashtable args, string key)
    {
        // Sends a message only when the args name a method for that key. The message goes to every
        // component on the tweened object.
        if (args[key] != null)
            gameObject.SendMessage((string)args[key]);
    }

    /// <summary>
    /// Moves localPosition toward the given x, y and z; axes not given stay where they are.
    /// </summary>
    private IEnumerator moveTween()
    {
        // This runs before the delay, so a newer move cancels an older one even while the older
        // one is still waiting.
        checkForConflicts(tweenType);
        float duration = RuntimeServices.UnboxSingle(tweenArgs["time"] ?? scaleDefaults["time"]);
        float delay = RuntimeServices.UnboxSingle(tweenArgs["delay"] ?? scaleDefaults["delay"]);
        // A transition name missing from TRANSITIONS gives a null easing function.
        EaseFunction easing = (EaseFunction)TRANSITIONS[tweenArgs["transition"] ?? scaleDefaults["transition"]];
        if (delay > 0)
            yield return new WaitForSeconds(delay);
        inProgress = true;
        tweenStart(tweenArgs);
        // The start is read after the delay, so the tween starts from wherever the object is by
        // then.
        Vector3 start = transform.localPosition;
        Vector3 end = new Vector3(axis("x", start.x), axis("y", start.y), axis("z", start.z));
        // With time 0.5 and a frame of 1/30 s, ratio rises by 1/15 each frame, giving about 15
        // eased frames. A time of 0 makes the step infinite, so the loop body runs once at ratio
        // 0.
        for (float ratio = 0; ratio < 1f; ratio += Time.deltaTime / duration)
        {
            transform.localPosition = new Vector3(easing(start.x, end.x, ratio), easing(start.y, end.y, ratio), easing(start.z, end.z, ratio));
            tweenUpdate(tweenArgs);
            yield return null;
        }
        // Snaps to the exact end, because ratio stops at some value short of 1 or past it.
        transform.localPosition = end;
        tweenComplete(tweenArgs);
        // Removes only this component. The object keeps its other tweens.
        Destroy(this);
    }

    private float axis(string key, float current)
    {
        // A key left out of the args keeps that axis at its current value.
        return tweenArgs[key] == null ? current : RuntimeServices.UnboxSingle(tweenArgs[key]);
    }

    internal sealed partial class ScaleTweenGenerator
    {
        internal sealed partial class ScaleTweenEnumerator : GenericGeneratorEnumerator<object>
        {
            private readonly iTween owner;
            private readonly Hashtable tweenArgs;
            private Vector3 startScale;
            private Vector3 originalScale;
            private Vector3 endScale;
            private Vector3 targetScale;
            private Vector3 interpolatedScale;
            private string tweenMethod;
            private string easeType;
            private string methodKind;
            private string startMethod;
            private string loopMethod;
            private string pingPongMethod;
            private float duration;
            private float delay;
            private float elapsedRatio;
            private EaseFunction easing;
            private Transform targetTransform;
            private object loopType;

            public ScaleTweenEnumerator(iTween owner, Hashtable tweenArgs)
            {
                this.owner = owner;
                this.tweenArgs = tweenArgs;
            }
        }
    }
}
