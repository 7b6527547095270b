/*
 * Serial list row that uses SerialListBaseScript behaviour unchanged.
 */
using UnityEngine;

public class ThreeKingdomsListItemScript : SerialListBaseScript {
	protected override void Start() {
		base.Start ();
	}
}
