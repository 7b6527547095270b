/*
 * Movement modes: MOVE is 0, NOT_MOVE is 1 and AFTER_MOVE is 2.
 */
namespace jp.co.lanvivia.physics.craft.define
{
	public enum MOVE_TYPE
	{
		MOVE,
		NOT_MOVE,
		AFTER_MOVE
	}
}
