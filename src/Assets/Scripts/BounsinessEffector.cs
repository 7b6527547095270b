/*
 * At start, and only in game, sets BouncinessMode on the PhysicsDrawManagerScript singleton.
 */
using UnityEngine;

public class BounsinessEffector : MonoBehaviour
{
    private void Start()
    {
        if (!ExtendUtil.IsInGame()) return;

        SingletonScript<PhysicsDrawManagerScript>.Instance.BouncinessMode = true;
    }
}
