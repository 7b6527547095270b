/*
 * Swaps a face sprite for an exploded one and shows an effect object, then undoes both; the
 * isExplosed flag makes each call do nothing when the object is already in that state.
 */
using UnityEngine;

/// <summary>
/// ゼリーの顔の破裂演出。
/// Explose()で顔を破裂した顔に差し替えて破裂エフェクトを出し、Reset()で元に戻す。
/// </summary>
public class JellyFaceExploser : MonoBehaviour
{
    // 顔のスプライト
    public SpriteRenderer face;
    // 破裂した顔
    public Sprite explosedFace;
    // 破裂エフェクト
    public GameObject effect;

    private Sprite normalFace;
    private bool isExplosed;

    /// <summary>
    /// 破裂させる
    /// </summary>
    public void Explose() {
        // The guard stops a second call from saving the exploded sprite as normalFace, which would
        // make Reset restore the wrong face.
        if (isExplosed) return;
        isExplosed = true;

        if (face != null) {
            normalFace = face.sprite;
            face.sprite = explosedFace;
        }
        if (effect != null) {
            effect.SetActive(true);
        }
    }

    /// <summary>
    /// 破裂前に戻す
    /// </summary>
    public void Reset() {
        if (!isExplosed) return;
        isExplosed = false;

        if (face != null) {
            face.sprite = normalFace;
        }
        if (effect != null) {
            effect.SetActive(false);
        }
    }
}
