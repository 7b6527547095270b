/*
 * Visible only inside its assembly; PREV is 0 and NEXT is 1.
 */
namespace jp.co.lanvivia.physics.craft.define
{
	internal enum HISTORY_ACTION
	{
		PREV,
		NEXT
	}
}
