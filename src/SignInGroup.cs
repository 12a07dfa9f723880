using UnityEngine;

public class SignInGroup : UIGroup
{
}
