using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On an effect: the particle systems, animations and animators it plays, so its speed can be set
/// at once (TimeScaleBehaviour) without searching its children.
/// </summary>
public class ParticleSystemList : MonoBehaviour
{
    public List<ParticleSystem> particleSystemList = new List<ParticleSystem>();
    public List<Animation> effectAnimation = new List<Animation>();
    public List<Animator> effectAnimator = new List<Animator>();
}
