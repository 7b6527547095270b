/*
 * PARAM_MAX equals 4, the count of the conditions declared before it.
 */
namespace jp.co.lanvivia.physics.craft.define
{
	public enum CONDITION
	{
		TOUCH,
		TOUCH_CONTINUE,
		LEAVE,
		LEAVE_CONTINUE,
		PARAM_MAX
	}
}
