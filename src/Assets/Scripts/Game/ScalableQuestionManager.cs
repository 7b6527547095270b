/*
 * Switches a question between the normal field and a zoomable one. OnStartQuestion must run first:
 * it fetches the draw manager and main camera and collects the tagged field walls that
 * OnQuitQuestion also uses. It then shows the contents, routes drawing to the field camera and
 * scalable layers, and swaps the tagged walls for this manager's own. OnQuitQuestion resets the
 * scale to 1 and reverses each step.
 */
using UnityEngine;
using System.Collections.Generic;
using Contents;

public class ScalableQuestionManager : MonoBehaviour
{
	public const string QUESTION_LAYER = "ScalableQuestionLayer";
	public const string DRAW_ROOT_LAYER = "ScalableDefault";
	public const string DEFAULT_DRAW_LAYER = "ScalableDefault";

	[SerializeField]
	private GameObject contents;

	[SerializeField]
	private GameObject block;

	[SerializeField]
	private Camera fieldCamera;

	[SerializeField]
	private GameObject[] walls;

	private GameObject[] allWalls;

    private Camera mainCamera;

    private PhysicsDrawManagerScript drawManager;

    private float scale = 1.0f;

    public float Scale {
    	get { return scale; }
    }

    public void OnStartQuestion() {
    	this.drawManager = SingletonScript<PhysicsDrawManagerScript>.Instance;
    	this.mainCamera = Camera.main;

    	this.InitWalls();

    	this.contents.SetActive(true);
    	this.SetDrawManagerState(true);
    	this.SetWallState(true);
    }

    public void OnQuitQuestion() {
    	this.SetScale(1.0f);
    	this.SetWallState(false);
    	this.SetDrawManagerState(false);
    	this.contents.SetActive(false);
    }
	
	/// <summary>
	/// Scales the block and the field camera together: ratio 2 gives local scale (2, 2, 1) and
	/// orthographic size 10; the draw manager gets the same scale when present.
	/// </summary>
	public void SetScale(float ratio) {
        this.scale = ratio;
		block.transform.localScale = new Vector3(ratio, ratio, 1);
		fieldCamera.orthographicSize = 5.0f * ratio;
        if (drawManager != null) {
            drawManager.drawScale = scale;
        }
	}

    private void SetDrawManagerState(bool isValidScalable) {
        if (this.drawManager == null) return ;
        this.drawManager.renderCamera = isValidScalable? fieldCamera: this.mainCamera;
        this.drawManager.ignoreDrawLayer = isValidScalable? QUESTION_LAYER: "QuestionLayer";
        this.drawManager.defaultDrawLayer = isValidScalable? "ScalableDefault": "Default";
    }

    private void InitWalls() {
        List<GameObject> walls = new List<GameObject>();
        walls.AddRange(GameObject.FindGameObjectsWithTag("field_left"));
        walls.AddRange(GameObject.FindGameObjectsWithTag("field_right"));
        walls.AddRange(GameObject.FindGameObjectsWithTag("field_bottom"));
        this.allWalls = walls.ToArray();
    }

    private void SetWallState(bool isValidScalable) {
        foreach (var current in this.allWalls) {
            // Both wall sets are reset to white on every switch.
            current.GetComponent<SpriteRenderer>().color = Color.white;
            current.SetActive(!isValidScalable);
        }

        foreach (var current in this.walls) {
            current.GetComponent<SpriteRenderer>().color = Color.white;
            current.SetActive(isValidScalable);
        }
    }
}
