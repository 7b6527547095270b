/*
 * Contract for writing an object's fields into a dictionary the caller supplies, rather than
 * returning a new one.
 */
using System.Collections.Generic;

namespace jp.co.lanvivia.physics.craft.webapi
{
	public interface IJSONSerializable
	{
		void ToJSON(Dictionary<string, object> target);
	}
}
