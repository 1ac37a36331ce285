using UnityEngine;

namespace AnimationOrTween
{
    /// <summary>
    /// Reverse and Forward are -1 and 1, matching the sign of the play direction; Toggle sits at 0.
    /// </summary>
    public enum Direction
    {
        Reverse = -1,  // Play() was last called with 'reverse' parameter set to 'true'
        Toggle = 0,    // Play() was last called with 'reverse' parameter set to 'false', but the animation was playing in reverse
        Forward = 1,   // Play() was last called with 'reverse' parameter set to 'false'
    }

    /// <summary>
    /// Used with the UIButtonPlayAnimation, TweenAlpha and UIButtonActivate by 
    /// </summary>

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }

    /// <summary>
    /// When used with TweenAlpha, specify when to disable the object.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// These signs line up with Direction: -1 pairs with Reverse and 1 with Forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
