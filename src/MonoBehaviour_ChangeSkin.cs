/*
 * Base for components that switch to a skin over a transition time; callers here pass -1 for an
 * instant switch.
 */
using UnityEngine;

public abstract class MonoBehaviour_ChangeSkin : MonoBehaviour
{
    public abstract void ChangeSkin(eGameSkinType skinType, float transitionTime);
}
