/*
 * PARAM_MAX equals 2, the count of target types declared before it.
 */
namespace jp.co.lanvivia.physics.craft.define
{
	public enum TARGET_TYPE
	{
		PARTS_OBJ,
		DRAW_OBJ,
		PARAM_MAX
	}
}
