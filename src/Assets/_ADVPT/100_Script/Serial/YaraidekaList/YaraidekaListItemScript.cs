/*
 * A serial list item with no behaviour of its own: start-up and setup both pass straight to the
 * base list-item script.
 */
using UnityEngine;
using jp.co.lanvivia.physics.collabo;

public class YaraidekaListItemScript : SerialListBaseScript
{

	public YaraidekaListItemScript ()
	{
	}

	protected override void Start()
	{
		base.Start();
	}


	public override void Setup(CollaboLayerBaseScript.ListItem _item, string _notAchievedString, System.Action<string> _callback)
	{
		base.Setup(_item, _notAchievedString, _callback);
	}
}
