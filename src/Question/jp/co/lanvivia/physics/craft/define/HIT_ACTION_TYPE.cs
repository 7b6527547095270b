/*
 * Three hit responses with values 0 to 2; KINEMATIC is the default.
 */
namespace jp.co.lanvivia.physics.craft.define
{
	public enum HIT_ACTION_TYPE
	{
		KINEMATIC,
		SCALE,
		EXPLOSION
	}
}
