/*
 * At start, collisions are ignored between this object and each field boundary listed in
 * ignoreFields, found by tag.
 */
using UnityEngine;

public class IgnoreFieldCollision : MonoBehaviour {
    /// <summary>
    /// The member order differs from FieldController.FieldType, so the two enums do not match by
    /// numeric value.
    /// </summary>
    public enum FieldType { Left, Right, Bottom };
    public FieldType[] ignoreFields;

	void Start ()
    {
        foreach (FieldType field in ignoreFields)
        {
            IgnoreCollisionToField(field);
        }
    }

    void IgnoreCollisionToField (FieldType type)
    {
        var fieldTag = GetTag(type);
        ExtendUtil.IgnoreChildlenCollisions(this.gameObject, GameObject.FindGameObjectWithTag(fieldTag));
    }

    /// <summary>
    /// Maps Left to field_left, Right to field_right and Bottom to field_bottom.
    /// </summary>
    string GetTag (FieldType type)
    {
        switch (type)
        {
            case FieldType.Left:
                return "field_left";
            case FieldType.Right:
                return "field_right";
            case FieldType.Bottom:
                return "field_bottom";
            default:
                return string.Empty;
        }
    }
}
