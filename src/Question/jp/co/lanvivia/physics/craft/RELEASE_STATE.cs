/*
 * Publication states with values 0 to 3; UNPUBLISHED, at 0, is the default.
 */
namespace jp.co.lanvivia.physics.craft
{
	public enum RELEASE_STATE
	{
		UNPUBLISHED,
		PUBLISHED,
		DELETED,
		APPLYING
	}
}
