/*
 * Shrinks an object when it is hit by a drawn shape or by an object whose tag is in validTags. The
 * hit marks it shriveled, and a short countdown in Update then scales it by shriveledScale over
 * lifeTime seconds. The scaling runs on an AnimationNode added to the Rigidbody2D owner, or to
 * this object when there is none. The QuestionBase reset delegate clears the animation and
 * restores the scale captured in Start.
 */
using UnityEngine;
using System;

public class ShrivelObject : MonoBehaviour {

	public Vector2 shriveledScale = new Vector2(0.2f,0.2f);
	public float lifeTime = 0.1f;
	public string[] validTags;

    private bool mIsShriveled;
    private Vector2 mInitialScale;
    private QuestionBase mQuestionObject;
    private AnimationNode mAnimation;

    public static readonly Color32 DefaultColor = new Color32 (0,229,255,255);

    private int counter = -1;

    public bool IsShriveled{
        get { return mIsShriveled; }
    }

    /// <summary>
    /// Adds the component to every object with the tag and returns them in FindGameObjectsWithTag
    /// order; a tag with no objects gives an empty array.
    /// </summary>
    public static ShrivelObject[] InitAll(string pTag){
        GameObject[] _raw = GameObject.FindGameObjectsWithTag (pTag);
        ShrivelObject[] _list = new ShrivelObject[_raw.Length];
        for (int i = 0; i < _raw.Length; i++)
        {
            ShrivelObject _existObj = 
                _raw[i].AddComponent<ShrivelObject> ();
            _list[i] = _existObj;
        }
        return _list;
    }

	private void Shrivel(){
        mIsShriveled = true;
        // With counter 1, the shrink starts on the second Update after this call: 1 becomes 0,
        // then 0 starts the animation and becomes -1, which means idle.
        counter = 1;
    }

	private void Reset (){
        mIsShriveled = false;
        counter = -1;
        mAnimation.ClearAnimation ();
        mAnimation.gameObject.transform.localScale = mInitialScale;
    }

	private void Awake(){
        GetComponent<SpriteRenderer> ().color = DefaultColor;
	}
    private void Start(){
        
        // Outside the game no animation node or reset delegate is set up, and OnCollisionEnter2D
        // checks the same condition.
        if (ExtendUtil.IsInGame () != true) {
            return;
        }
		mQuestionObject = GameObject.FindGameObjectWithTag ("quest_main").GetComponent<QuestionBase>();
        if (mQuestionObject != null) {
            mQuestionObject.RegisterResetDelegate (Reset);
        }
        
        Rigidbody2D _parent = ExtendUtil.GetRigidbody(gameObject);
        if (_parent != null){
            mAnimation = _parent.gameObject.AddComponent<AnimationNode>();
        }else{
            mAnimation = gameObject.AddComponent<AnimationNode>();
        }
        mInitialScale = mAnimation.gameObject.transform.localScale;
    
    }

	private void OnCollisionEnter2D(Collision2D pCollision){
        if (mIsShriveled || !ExtendUtil.IsInGame())
        {
            return;
        }
        GameObject _col = pCollision.collider.gameObject;
        Rigidbody2D _rigidbody = ExtendUtil.GetRigidbody (_col);

        bool _isRoot = false;
        // A parent tagged draw_root marks the collider as part of a drawn shape.
        if (_col.transform.parent)
        {
            _isRoot = _col.transform.parent.gameObject.tag.Equals("draw_root");
        }

        if (_isRoot)
        {
            Shrivel();
        }else if (IsValidObject(pCollision.collider.gameObject) && !mIsShriveled)
        {
            Shrivel();
        }
	}

    private bool IsValidObject(GameObject pObject){
        if (validTags == null) {
            return false;
        }
        foreach (String _t in validTags)
        {
            if (_t.Equals(pObject.tag))
            {
                return true;
            }
        }
        return false;
    }

	private void Update(){
        if (counter != -1) {
            if (counter == 0) {
                // This multiplies the current scale, so (1,1) with the default (0.2,0.2) becomes
                // (0.2,0.2) over 0.1 seconds.
                mAnimation.AnimateScale (new Vector2 (mAnimation.gameObject.transform.localScale.x * shriveledScale.x, mAnimation.gameObject.transform.localScale.y * shriveledScale.y), lifeTime);
            }
            counter--;
        }
	}
}
