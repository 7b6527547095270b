/*
 * Two comparison modes; MORE is 0 and is therefore the default.
 */
namespace jp.co.lanvivia.physics.craft.define
{
	public enum COMPARE_SIGN
	{
		MORE,
		EQUAL
	}
}
