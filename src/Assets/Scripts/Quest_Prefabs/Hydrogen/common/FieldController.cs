/*
 * Hides one field boundary (bottom, left or right) while this component is active. Start finds the
 * boundary by tag and disables its sprite and collider, and OnDisable turns both back on.
 */
using UnityEngine;

public class FieldController : MonoBehaviour
{
    public enum FieldType { Bottom, Left, Right };
    public FieldType field;

    GameObject mFieldObject;

    // Use this for initialization
    void Start()
    {
        switch (field)
        {
            case FieldType.Bottom:
                mFieldObject = GameObject.FindGameObjectWithTag("field_bottom");
                break;
            case FieldType.Left:
                mFieldObject = GameObject.FindGameObjectWithTag("field_left");
                break;
            case FieldType.Right:
                mFieldObject = GameObject.FindGameObjectWithTag("field_right");
                break;
        }
        SetFieldState(false);
    }

    void SetFieldState(bool pIsEnable)
    {
        // If no object carries the tag, both hiding and restoring do nothing.
        if (mFieldObject == null) { return; }
        mFieldObject.GetComponent<SpriteRenderer>().enabled = pIsEnable;
        mFieldObject.GetComponent<Collider2D>().enabled = pIsEnable;
    }

    void OnDisable()
    {
        SetFieldState(true);
    }
}
