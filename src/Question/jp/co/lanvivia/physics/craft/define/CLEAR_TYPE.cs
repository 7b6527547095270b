/*
 * The ways a level can be cleared; GoalManager.GetClearType returns one of them as an int.
 */
namespace jp.co.lanvivia.physics.craft.define
{
	public enum CLEAR_TYPE
	{
		INRANGE,
		HITWALL
	}
}
