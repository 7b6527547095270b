/*
 * NONE is -1, so ADD starts at 0 and DISCONNECT_CORD is 7.
 */
namespace jp.co.lanvivia.physics.craft.define
{
	public enum ACTION_TYPE
	{
		NONE = -1,
		ADD,
		UPDATE,
		DELETE,
		ALL_DELETE,
		GROUP,
		SETTING,
		CONNECT_CORD,
		DISCONNECT_CORD
	}
}
