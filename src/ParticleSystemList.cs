using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An effect's parts that play at a speed: its particle systems, animations and animators (set
/// on the effect's prefab).
/// </summary>
public class ParticleSystemList : MonoBehaviour
{
    public List<ParticleSystem> particleSystemList = new List<ParticleSystem>();
    public List<Animation> effectAnimation = new List<Animation>();
    public List<Animator> effectAnimator = new List<Animator>();
}
