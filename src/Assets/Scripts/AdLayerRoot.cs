/*
 * Keeps its GameObject alive across scene loads through DontDestroyOnLoad in Awake.
 */
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	public class AdLayerRoot : MonoBehaviour
	{
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
