/*
 * A component with no members of its own.
 */
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	public class RankingUserData : MonoBehaviour
	{
	}
}
