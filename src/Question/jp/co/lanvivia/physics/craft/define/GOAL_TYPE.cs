/*
 * PARAM_MAX equals 5, the count of goal types declared before it.
 */
namespace jp.co.lanvivia.physics.craft.define
{
	public enum GOAL_TYPE
	{
		TOP,
		BOTTOM,
		LEFT,
		RIGHT,
		RANGE,
		PARAM_MAX
	}
}
