// 01_Q_Main, the BALANCE layer's own content as the scene file held it: the key shown until the other app's page
// is open, the all-unlocked mark after.
using UnityEngine;

static partial class Scenes
{
    static void BALANCELayer(GameObject layer)
    {
        var balance = layer.GetComponent<BalanceLayerScript>();
        Set(balance, "m_UnlockKey", Child(layer, "UnlockKey"));
        balance.m_UnlockKey.AddComponent<SpriteRenderer>();
        Set(balance, "m_AllUnloked", Child(layer, "AllUnlocked"));
        balance.m_AllUnloked.AddComponent<SpriteRenderer>();
    }
}
