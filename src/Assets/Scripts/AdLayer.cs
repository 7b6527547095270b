/*
 * Abstract ad layer: subclasses implement setup, hiding and visibility, and Awake keeps the object
 * across scene loads.
 */
using UnityEngine;
using jp.co.lanvivia.ad;

namespace jp.co.lanvivia.physics.craft
{
	public abstract class AdLayer : MonoBehaviour
	{
		public abstract void Init();

		public abstract void Dispose();

		public abstract void SetAdVisibility(bool isVisible);

		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
