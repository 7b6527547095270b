/*
 * Builds the collaboration screen for the current stage: Initialize looks up an event object by
 * the stage's UID as a string and lets that object build its layer under this transform.
 */
using UnityEngine;

using jp.co.lanvivia.physics.data;
using jp.co.lanvivia.physics.collabo;

public class CollaboLayerScript : LayerBaseScript {

	public CollaboLayerScript()
	{
	}

	// Use this for initialization
	protected override void Start ()
	{
        base.Start();
	}

	protected override void Update()
	{
        base.Update();
	}

	public override void Initialize()
	{
		base.Initialize ();

        StageComposition.Data stageObj = GameData.CurrentStage;
        int stageId = stageObj.stage.stageUID;

        CollaboBase collaboObj = SingletonScript<CollaboManagerScript>.Instance.GetEventInstance( stageId.ToString() );
        if ( collaboObj != null )
        {
		    collaboObj.CreateCollaboLayer(this.transform);
        }
        else
        {
			// When no event is found for this stage, the layer falls back to stage select.
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer( LayerManagerScript.MainLayer.STAGE_SELECT );
        }
	}
}
