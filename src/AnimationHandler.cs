/*
 * Relays a finished animation to AnimationEnded subscribers along with this object's
 * AnimationType; it does nothing when there are no subscribers.
 */
using System;
using UnityEngine;

public class AnimationHandler : MonoBehaviour {

    public event Action<AnimationType> AnimationEnded;

    public AnimationType AnimationType;

    public void AnimationDidFinish()
    {
        Action<AnimationType> action = AnimationEnded;
        if (action != null)
        {
            action(AnimationType);
        }
    }
}
