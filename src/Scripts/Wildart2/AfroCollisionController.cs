/*
 * On the first Update it finds the jellySprite's reference point and central point objects by name
 * and makes each reference point ignore collisions with this object. It fixes the centre as
 * kinematic and makes it ignore the object named hair, and every Update then moves the centre onto
 * the hair's position.
 */
using UnityEngine;

public class AfroCollisionController : MonoBehaviour
{
    public GameObject jellySprite;

    private bool mIsInit;
    private GameObject mCenter;
    private GameObject mHair;

    private void Update()
    {
        if(!this.mIsInit)
        {
            this.mIsInit = true;
            var _myReferences = GameObject.Find(this.jellySprite.name + " Reference Points");
            this.mCenter = GameObject.Find(this.jellySprite.name + " Central Ref Point");

            // 判定処理を無視するために参照を作成します。
            for(int _i = 0; _i < _myReferences.transform.childCount; _i++)
            {
                var _child = _myReferences.transform.GetChild(_i).gameObject;
                _child.IgnoreChildlenCollisions(this.gameObject);
            }

            this.mCenter = GameObject.Find(this.jellySprite.name + " Central Ref Point");
            // 固定
            this.mCenter.GetRigidbody().isKinematic = true;
            // 判定を無視する
            this.mHair = GameObject.Find("hair");
            this.mCenter.IgnoreChildlenCollisions(this.mHair);
        }
        this.mCenter.transform.position = this.mHair.transform.position;
    }
}
