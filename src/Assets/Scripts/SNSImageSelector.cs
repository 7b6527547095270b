/*
 * Abstract component whose subclasses return the path of the image to post.
 */
using UnityEngine;

namespace jp.co.lanvivia
{
    public abstract class SNSImageSelector : MonoBehaviour
    {
        public abstract string GetImagePath();
    }
}
