/*
 * An ice block melts while an object tagged TargetTag stays in contact with its trigger. Each stay
 * callback counts meltCount down from MeltFrame and fades the sprite. At zero the block disables
 * its collider, fades out and frees its water children as falling physics bodies under quest_main.
 * Reset callbacks registered on QuestionBase in Start rebuild both the block and every water
 * piece, so Start must run in game before any melt or reset.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AnimationNode))]
public class IceBlock : MonoBehaviour
{
    /// <summary>
    /// Parent of the water pieces, which are captured once in Start and released on melt.
    /// </summary>
    [SerializeField]
    private Transform waterRoot = null;
    [SerializeField]
    private string TargetTag = string.Empty;
    /// <summary>
    /// Number of stay callbacks needed to melt; also the divisor for the fade.
    /// </summary>
    [SerializeField]
    private int MeltFrame = 60;
    [SerializeField]
    private float AnimationTime = 0.3f;

    private SpriteRenderer spriteRenderer;
    private Collider2D shapeCollider;
    private AnimationNode animationNode;
    private QuestionBase question;
    private List<GameObject> water;
    private Color initColor;
    private bool isMelted;
    private int meltCount;
    /// <summary>
    /// Set by a reset so the first stay callback after it is ignored, keeping a contact from that
    /// same frame from counting toward the new melt.
    /// </summary>
    private bool isResetFrame;

    public bool IsMelted
    {
        get { return isMelted; }
    }

    void Start()
    {
        if(!ExtendUtil.IsInGame()) return;

        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        animationNode = gameObject.GetComponent<AnimationNode>();
        shapeCollider = gameObject.GetComponent<Collider2D>();
        question = FindObjectOfType<QuestionBase>();
        initColor = spriteRenderer.color;
        water = new List<GameObject>();

        for(int i = 0; i < waterRoot.childCount; i++)
        {
            var child = waterRoot.GetChild(i).gameObject;
            var initAngle = child.transform.eulerAngles;
            Vector2 initPosition = child.transform.position;
            water.Add(child);
            // Each closure captures its own child plus the angle and position it had in Start, so
            // a reset puts that piece back under waterRoot, removes the Rigidbody2D added on melt,
            // and hides it again with alpha 0.
            question.RegisterResetDelegate(() =>
            {
                var rigidbody = child.GetComponent<Rigidbody2D>();
                if (rigidbody != null)
                {
                    Destroy(rigidbody);
                }
                child.transform.parent = waterRoot;
                child.transform.eulerAngles = initAngle;
                child.transform.position = initPosition;
                child.GetComponent<AnimationNode>().ClearAnimation();
                child.GetComponent<SpriteRenderer>().color = new Color(initColor.r, initColor.g, initColor.b, 0);
            });
        }

        // Registered after the per-piece callbacks, so the block restores itself after its water.
        question.RegisterResetDelegate(OnResetAction);

        meltCount = MeltFrame;
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (isResetFrame)
        {
            isResetFrame = false;
            return;
        }
        
        // The reset-frame check runs first, so its flag clears even outside the game.
        if (!ExtendUtil.IsInGame()) return;

        if (isMelted || !collider.gameObject.tag.Equals(TargetTag)) return;
        meltCount--;
        // Example with MeltFrame 60: after 30 stays alpha is 0.5, and after 48 stays it is 0.2. It
        // then stays at 0.2 until the count reaches 0.
        var alpha = (float)meltCount / MeltFrame;
        alpha = Mathf.Max(alpha, 0.2f);
        spriteRenderer.color = new Color(initColor.r, initColor.g, initColor.b, alpha);
        // isMelted stops further counting, so OnMeltAction runs once per melt.
        if(meltCount == 0)
        {
            isMelted = true;

            OnMeltAction();
        }
    }

    public void OnMeltAction()
    {
        // With the collider off, no further trigger contact can reach this block until a reset
        // turns it back on.
        shapeCollider.enabled = false;
        animationNode.AnimateColor(new Color(initColor.r, initColor.g, initColor.b, 0), AnimationTime);

        var questObject = GameObject.FindGameObjectWithTag("quest_main");

        foreach (var w in water)
        {
            var wanim = w.GetComponent<AnimationNode>();

            // Reparenting to quest_main detaches the pieces from waterRoot, and the new
            // non-kinematic Rigidbody2D lets them fall on their own.
            w.transform.parent = questObject.transform;
            var rigidbody = w.AddComponent<Rigidbody2D>();
            rigidbody.isKinematic = false;
            var wrenderer = w.GetComponent<SpriteRenderer>();
            // Alpha is set to 1 at once and also animated to 1.
            wrenderer.color = new Color(initColor.r, initColor.g, initColor.b, 1);
            wanim.AnimateColor(new Color(initColor.r, initColor.g, initColor.b, 1), AnimationTime);
        }
    }

    public void OnResetAction()
    {
        // Restores the melt countdown, collider, color and flag to their Start values.
        meltCount = MeltFrame;
        shapeCollider.enabled = true;
        animationNode.ClearAnimation();
        spriteRenderer.color = initColor;
        isMelted = false;
        isResetFrame = true;
    }
}
