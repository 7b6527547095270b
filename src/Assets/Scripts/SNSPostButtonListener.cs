/*
 * Posts a message filled from a template by the text generator. Post shows a connecting dialog and
 * runs PostImpl as a coroutine, passing a callback that closes that dialog. The base PostImpl only
 * waits half a second, and subclasses extend it to do the actual posting.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
    public class SNSPostButtonListener : MonoBehaviour
    {
        [Multiline]
        public string messageTemplate = string.Empty;
        public SNSTextGenerator textGenerator;
        public SNSImageSelector imageSelector;

        public void OnPressed()
        {
            Post(CreateMessage());
        }

        protected void Post(string message)
        {
            DialogManager.StartConnectting();
            StartCoroutine(
                   PostImpl(message, () => DialogManager.CloseConnecting())
                 );
        }

        /// <summary>
        /// The base never calls onFinished, so an override that skips it leaves the connecting
        /// dialog open.
        /// </summary>
        protected virtual IEnumerator PostImpl(string message, Action onFinished)
        {
            yield return new WaitForSeconds(0.5f);
        }

        /// <summary>
        /// Returns the bytes of the file at the selector's path, or null when no file exists there.
        /// </summary>
        protected byte[] GetImage()
        {
            string path = imageSelector.GetImagePath();
            if (File.Exists(path))
            {
                return File.ReadAllBytes(path);
            }

            return null;
        }
        string CreateMessage()
        {
            return textGenerator.GenerateWithTemplate(messageTemplate);
        }
    }
}
