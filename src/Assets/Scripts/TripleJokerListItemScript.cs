/*
 * Serial list row that passes Setup straight to SerialListBaseScript, keeping the base behaviour.
 */
using UnityEngine;

public class TripleJokerListItemScript : SerialListBaseScript {
	protected override void Start() {
		base.Start ();
	}

	public override void Setup(CollaboLayerBaseScript.ListItem _item, string _notAchievedString, System.Action<string> _callback) {
		base.Setup (_item, _notAchievedString, _callback);
	}
}
