using UnityEngine;

public class ParticleSystemList : UIGroup
{
}
