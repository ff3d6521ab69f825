/*
 * Drives one scale tween as a hand-written iterator state machine: each MoveNext call is one step,
 * and _state records where to resume. The first call reads time, delay, easing and target from
 * tweenArgs, falls back to scaleDefaults, and works out start and end scales for the to, from, by
 * or add method. An optional delay yields and resumes in state 2. Later calls advance elapsedRatio
 * by frame time and apply the eased scale until the ratio reaches 1. Completion calls
 * tweenComplete, then restarts for loop or pingPong or destroys the owner component; state 1 makes
 * every later call return false.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class iTween
{
    internal sealed partial class ScaleTweenGenerator
    {
        internal sealed partial class ScaleTweenEnumerator
        {
            public override bool MoveNext()
            {
                // State 1 means finished, as recorded at the end of this method.
                if (_state == 1)
                    return false;

                if (_state == 0)
                {
                    // Fields are cleared on the first call so nothing carries over, and
                    // checkForConflicts runs before any argument is read.
                    startScale = default(Vector3);
                    originalScale = default(Vector3);
                    endScale = default(Vector3);
                    tweenMethod = ToText(tweenArgs["method"]);
                    duration = 0;
                    delay = 0;
                    easeType = null;
                    easing = new EaseFunction(owner.linear);
                    targetScale = default(Vector3);
                    interpolatedScale = default(Vector3);
                    elapsedRatio = 0;
                    owner.checkForConflicts(owner.tweenType);

                    // A null entry, which includes an absent Hashtable key, falls back to
                    // scaleDefaults.
                    duration = RuntimeServices.UnboxSingle(tweenArgs["time"] == null ? scaleDefaults["time"] : tweenArgs["time"]);
                    delay = RuntimeServices.UnboxSingle(tweenArgs["delay"] == null ? scaleDefaults["delay"] : tweenArgs["delay"]);
                    easeType = ToText(tweenArgs["transition"] == null ? scaleDefaults["transition"] : tweenArgs["transition"]);

                    // The transition name selects an easing function from TRANSITIONS; a stored
                    // value of another type is coerced to EaseFunction.
                    object transition = owner.TRANSITIONS[easeType];
                    if (!(transition is EaseFunction)) transition = RuntimeServices.Coerce(transition, typeof(EaseFunction));
                    easing = (EaseFunction)transition;

                    targetTransform = owner.gameObject.transform;
                    // The target comes from scale first, then amount, then separate x, y and z
                    // keys, where each missing axis takes AxisValue's default.
                    if (tweenArgs["scale"] != null)
                        targetScale = (Vector3)tweenArgs["scale"];
                    else if (tweenArgs["amount"] != null)
                        targetScale = (Vector3)tweenArgs["amount"];
                    else
                    {
                        targetScale.x = AxisValue("x", targetTransform.localScale.x);
                        targetScale.y = AxisValue("y", targetTransform.localScale.y);
                        targetScale.z = AxisValue("z", targetTransform.localScale.z);
                    }

                    originalScale = targetTransform.localScale;
                    methodKind = tweenMethod;
                    // With current scale (2, 2, 1) and target (1.5, 1, 1): to ends at (1.5, 1, 1),
                    // by multiplies to (3, 2, 1), add gives (3.5, 3, 2), and from jumps to the
                    // target and animates back to (2, 2, 1). Any other method leaves start and end
                    // at the zero vectors set above.
                    if (methodKind == "to")
                    {
                        startScale = targetTransform.localScale;
                        endScale = targetScale;
                    }
                    else if (methodKind == "from")
                    {
                        endScale = targetTransform.localScale;
                        targetTransform.localScale = targetScale;
                        startScale = targetTransform.localScale;
                    }
                    else if (methodKind == "by")
                    {
                        startScale = targetTransform.localScale;
                        endScale = new Vector3(targetTransform.localScale.x * targetScale.x, targetTransform.localScale.y * targetScale.y, targetTransform.localScale.z * targetScale.z);
                    }
                    else if (methodKind == "add")
                    {
                        startScale = targetTransform.localScale;
                        endScale = new Vector3(targetTransform.localScale.x + targetScale.x, targetTransform.localScale.y + targetScale.y, targetTransform.localScale.z + targetScale.z);
                    }

                    // A positive delay suspends the tween in state 2, and the next call continues
                    // at the start block below.
                    if (delay > 0)
                        return Yield(2, new WaitForSeconds(delay));
                }

                // Runs once per tween: on the first call when there is no delay, or on the call
                // after the delay.
                if (_state == 0 || _state == 2)
                {
                    owner.inProgress = true;
                    owner.tweenStart(tweenArgs);
                    startMethod = tweenMethod;
                    if (startMethod == "from")
                        targetTransform.localScale = endScale;
                    elapsedRatio = 0;
                }
                else if (_state >= 3 && _state <= 6)
                {
                    // Each frame adds deltaTime / duration: duration 0.5 at 0.02 s per frame adds
                    // 0.04 and reaches 1 after about 25 frames. With duration 0 the step is
                    // infinite, so the second call snaps to endScale.
                    elapsedRatio += Time.deltaTime * (1 / duration);
                }
                else
                {
                    return false;
                }

                // stepState is the resume state for the chosen method; an unknown method leaves it
                // 0, which skips interpolation and goes straight to completion.
                int stepState = 0;
                if (startMethod == "to")
                    stepState = 3;
                else if (startMethod == "from")
                    stepState = 4;
                else if (startMethod == "by")
                    stepState = 5;
                else if (startMethod == "add")
                    stepState = 6;

                if (stepState != 0)
                {
                    if (elapsedRatio < 1f)
                    {
                        // Each axis is eased separately with the same ratio.
                        Vector3 scale = new Vector3(easing(startScale.x, endScale.x, elapsedRatio), easing(startScale.y, endScale.y, elapsedRatio), easing(startScale.z, endScale.z, elapsedRatio));
                        if (stepState >= 5)
                        {
                            interpolatedScale = scale;
                            targetTransform.localScale = interpolatedScale;
                        }
                        else
                            targetTransform.localScale = scale;
                        owner.tweenUpdate(tweenArgs);
                        // Yielding with stepState brings the next call into the 3-to-6 branch
                        // above.
                        return YieldDefault(stepState);
                    }
                    // Once the ratio reaches 1 the exact endScale is written, so the tween ends on
                    // the target value.
                    targetTransform.localScale = endScale;
                }

                owner.tweenComplete(tweenArgs);
                // loopType is compared with object.Equals, so only the exact strings loop and
                // pingPong restart the tween; any other value ends it.
                loopType = tweenArgs["loopType"];
                if (object.Equals(loopType, "loop"))
                {
                    // Loop restores the original scale and starts a new tween of the same method
                    // with the same arguments.
                    targetTransform.localScale = originalScale;
                    loopMethod = tweenMethod;
                    if (loopMethod == "to")
                        scaleTo(owner.gameObject, tweenArgs);
                    else if (loopMethod == "from")
                        scaleFrom(owner.gameObject, tweenArgs);
                    else if (loopMethod == "add")
                        scaleAdd(owner.gameObject, tweenArgs);
                    else if (loopMethod == "by")
                        scaleBy(owner.gameObject, tweenArgs);
                }
                else if (object.Equals(loopType, "pingPong"))
                {
                    // pingPong writes the return target into the shared tweenArgs, so the scale
                    // key takes priority on the next leg. Add negates its amount, turning (1, 0,
                    // 0) into (-1, 0, 0), while the other methods tween back to startScale.
                    pingPongMethod = tweenMethod;
                    if (pingPongMethod == "to" || pingPongMethod == "from")
                    {
                        tweenArgs["scale"] = startScale;
                        scaleTo(owner.gameObject, tweenArgs);
                    }
                    else if (pingPongMethod == "add")
                    {
                        targetScale *= -1f;
                        tweenArgs["scale"] = targetScale;
                        scaleAdd(owner.gameObject, tweenArgs);
                    }
                    else if (pingPongMethod == "by")
                    {
                        targetScale = startScale;
                        tweenArgs["scale"] = targetScale;
                        scaleTo(owner.gameObject, tweenArgs);
                    }
                }
                else
                    UnityEngine.Object.Destroy(owner);

                // Recording state 1 makes any later MoveNext return false at the top.
                YieldDefault(1);
                return false;
            }

            /// <summary>
            /// Each missing axis defaults to the method's identity value: 1 for by, 0 for add, and
            /// the current axis otherwise, so that axis keeps its value. For example, by with only
            /// x = 2 doubles x and leaves y and z unchanged.
            /// </summary>
            private float AxisValue(string key, float current)
            {
                if (tweenArgs[key] == null)
                {
                    if (tweenMethod == "by")
                        return 1;
                    if (tweenMethod == "add")
                        return 0;
                    return current;
                }
                return RuntimeServices.UnboxSingle(tweenArgs[key]);
            }

            /// <summary>
            /// Strings pass through unchanged; other values are coerced through the Boo runtime
            /// before the cast.
            /// </summary>
            private static string ToText(object value)
            {
                if (!(value is string)) value = RuntimeServices.Coerce(value, typeof(string));
                return (string)value;
            }
        }
    }
}
