/*
 * Contract for filling an object from an already parsed JSON dictionary, with a bool result for
 * the caller.
 */
using System.Collections.Generic;

namespace jp.co.lanvivia.physics.craft.webapi
{
	public interface IJSONDeSerializable
	{
		bool ParseFromJSON(Dictionary<string, object> json);
	}
}
