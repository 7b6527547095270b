// 01_Q_Main, the FRIEND layer's own content as the scene file held it: the question's thumbnail (its window, which
// is also the button that plays the question), the question number and the list of friends who cleared it.
using UnityEngine;

static partial class Scenes
{
    static void FRIENDLayer(GameObject layer)
    {
        var friend = layer.GetComponent<FBFriendLayerScript>();
        var thumb = layer.transform.Find(ButtonScript.ButtonLabel.FB_THUMB_BUTTON.ToString()).gameObject;
        Set(friend, "m_FBThumbnail", thumb.AddComponent<WindowObjectScript>());
        thumb.transform.localPosition = new Vector3(-3f, 0.5f, 0);
        thumb.GetComponent<BoxCollider2D>().size = new Vector2(2.4f, 2.4f);
        var number = Child(layer, "QuestionNo");
        number.transform.localPosition = new Vector3(-3f, 2.2f, 0);
        Set(friend, "m_QuestionNo", number.AddComponent<TextMesh>());
        var list = Child(layer, "ScrollList");
        list.transform.localPosition = new Vector3(1.5f, -1f, 0);
        Set(friend, "m_ScrollList", list.AddComponent<ScrollListScript>());
    }
}
