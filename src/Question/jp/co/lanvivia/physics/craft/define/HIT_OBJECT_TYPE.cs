/*
 * ALL, at 0, is the default; DRAW, PARTS and AREA follow as 1 to 3.
 */
namespace jp.co.lanvivia.physics.craft.define
{
	public enum HIT_OBJECT_TYPE
	{
		ALL,
		DRAW,
		PARTS,
		AREA
	}
}
