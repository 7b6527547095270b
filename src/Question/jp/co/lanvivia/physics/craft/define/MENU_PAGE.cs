/*
 * Three menu pages, from CRAFT at 0 to TITLE at 2.
 */
namespace jp.co.lanvivia.physics.craft.define
{
	public enum MENU_PAGE
	{
		CRAFT,
		RANKING,
		TITLE
	}
}
