/*
 * Lets the player draw with the first touch while a question is running. Each stroke becomes a
 * "draw_root" parent holding sphere instances. When the touch ends the stroke gets a Rigidbody2D
 * whose mass is its sphere count. Debug buttons reset the field or save and load all strokes in
 * five PlayerPrefs slots. Each stroke is stored as comma-separated x,y chunks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

	public class DrawTest : MonoBehaviour {
		//セーブ用のキー名
		public const int SAVE_NUM = 5;
		private const string	PARENT_NUM_KEY = "PARENT_NUM";
		private const string	PARENT_KEY = "PARENT";
		private const string	CHILD_KEY = "CHILD";

		public QuestionManagerScript m_QMS;
		public MeshRenderer[]		 m_FieldBlocks;
		private GameObject			 m_SpherePrefab;
		private Vector3				 m_LastPos;
		/// <summary>
		/// Stroke in progress; it is null when no stroke is active or a touch began in the blocked
		/// left area.
		/// </summary>
		GameObject 					 m_CreateParent;

		private void Awake()
		{
			m_SpherePrefab = Resources.Load<GameObject>("Prefab/ui_000001_Sphere");
		}

		// Use this for initialization
		private void Start () {

		}
		
		// Update is called once per frame
		private void Update () {
			// Drawing is ignored unless the question manager reports a running question.
			if ( m_QMS.ExecQuestion == false ) return;

			if ( Input.touchCount <= 0 ) return;
			// Only the first touch is tracked; further fingers are ignored.
			Touch touch = Input.GetTouch(0);
			if ( touch.phase == TouchPhase.Began ) {
				CreateObject( touch.position );
			} else if ( touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary ) {
				DrawLine( touch.position );
			}
			else if ( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled ) { 
				if ( m_CreateParent == null ) return;
				Rigidbody2D body = m_CreateParent.AddComponent<Rigidbody2D>();
				int sphereCount = m_CreateParent.transform.childCount;
				// Mass equals the sphere count, capped at 99; e.g. 150 spheres give mass 99 and an
				// empty stroke gets mass 0.
				if ( sphereCount >= 100 ) sphereCount = 99;
				body.mass = sphereCount;
				// Clearing the field ends the stroke, so later Moved events draw nothing until a
				// new Began.
				m_CreateParent = null;
			}
		}

		private void CreateObject( Vector3 _touch )
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint(_touch);
			// Touches that map to world x at or below -7 start no stroke, which also makes
			// DrawLine and release no-ops.
			if ( pos.x <= -7.0f ) return;
			pos.z = 0.0f;
			m_CreateParent = new GameObject("DRAW_ROOT");
			m_CreateParent.tag = "draw_root";
			// m_LastPos is kept in screen pixels; starting at zero lets the first move place a
			// sphere unless it is within 5 pixels of the screen origin.
			m_LastPos = Vector3.zero;
		}

		private void DrawLine( Vector3 _touch )
		{
			if ( m_CreateParent == null ) return;
			Vector3 pos = _touch;
			if ( pos == m_LastPos ) return;
			// Spheres are spaced at least 5 screen pixels apart, so holding still or small jitter
			// adds nothing.
			if ( Vector3.Distance( pos, m_LastPos ) < 5.0f ) return;

			pos = Camera.main.ScreenToWorldPoint(pos);  
			pos.z = 0.0f;
			GameObject sphere = (GameObject)Instantiate(m_SpherePrefab, pos, this.transform.rotation);
			sphere.transform.parent = m_CreateParent.transform;
			// Stores the screen position, not the world one, to match the distance check above.
			m_LastPos = _touch;
		}

		public void Reset()
		{
			// Destroys every drawn stroke in the scene, including loaded ones, and paints each
			// field block's first material white.
			GameObject[] objs = GameObject.FindGameObjectsWithTag("draw_root");
			int objCount = objs.Length;
			for ( int i = 0 ; i < objCount ; ++i )
			{
				GameObject.Destroy(objs[i]);
			}
			objCount = m_FieldBlocks.Length;
			for ( int i = 0 ; i < objCount ; ++i )
			{
				Material mat = m_FieldBlocks[i].materials[0];
				mat.color = new Color(1.0f, 1.0f, 1.0f);
			}
		}

		/// <summary>
		/// Only x and y are saved; Load places every sphere at z = 0.
		/// </summary>
		private string Vector3toString( Vector3 _vec )
		{
			return _vec.x + "," + _vec.y;
		}

		private void Save( int _idx )
		{
			GameObject[] objs = GameObject.FindGameObjectsWithTag("draw_root");
			int parentCount = objs.Length;
			// Records how many strokes slot _idx holds; Load reads this count back.
			PlayerPrefs.SetInt(PARENT_NUM_KEY + _idx, parentCount);
			for ( int i = 0 ; i < parentCount ; ++i )
			{
				Transform parent = objs[i].transform;
				int childCount = parent.childCount;
				List<string> saveData = new List<string>();
				string buf = string.Empty;
				bool over = false;

				int cnt = 0;
				string keyName = CHILD_KEY + _idx +"_" + i +"_"+cnt;
				// Deletes this stroke's earlier chunk keys, numbered from 0 until the first
				// missing one, before new chunks are written.
				while(PlayerPrefs.HasKey(keyName))
				{
					PlayerPrefs.DeleteKey(keyName);
					cnt++;
					keyName = CHILD_KEY +  _idx +"_" + i +"_"+cnt;
				}

				for ( int j = 0 ; j < childCount ; ++j )
				{
					over = false;
					Transform child = parent.GetChild(j);
					buf += Vector3toString(child.position);
					// Once a chunk reaches 240 characters it is stored without a trailing comma,
					// and a new chunk begins.
					if ( buf.Length >= 240 )
					{
						saveData.Add(buf);
						buf = string.Empty;
						over = true;
					}
					else
					{
						buf += ",";
					}
				}
				// Strips the final comma from the last partial chunk, e.g. spheres (1,2),(3,4)
				// build "1,2,3,4," and store "1,2,3,4".
				if ( over == false && buf.Length > 0 )
				{
					buf = buf.Substring(0,buf.Length-1);
					saveData.Add(buf);
				}

				for ( int l = 0 ; l < saveData.Count ; ++l )
				{
					// Chunk keys have the form CHILD{slot}_{stroke}_{chunk}, which Load reads in
					// order until a key is missing.
					PlayerPrefs.SetString(CHILD_KEY + _idx +"_" + i +"_"+l, saveData[l]);
				}
			}
		}

		void Load( int _idx )
		{
			Reset();
			// Reset runs first, so loading replaces every stroke in the scene; a slot with no
			// count loads nothing.
			int parentCount = PlayerPrefs.HasKey(PARENT_NUM_KEY + _idx) ? PlayerPrefs.GetInt(PARENT_NUM_KEY+ _idx) : 0;
			for(int i = 0 ; i < parentCount ; ++i )
			{
				GameObject parent = new GameObject("DRAW_ROOT");
				parent.tag = "draw_root";
				parent.transform.position = Vector3.zero;
				int childCount = 0;
				string keyName = CHILD_KEY + _idx +"_" + i +"_"+childCount;
				while( PlayerPrefs.HasKey(keyName) )
				{
					string str = PlayerPrefs.HasKey(keyName) ? PlayerPrefs.GetString(keyName) : "";
					string[] temp = str.Split(","[0]);
					int len = temp.Length;
					for ( int j = 0 ; j < len ; j += 2 )
					{
						// Values are read in x,y pairs; the parent sits at the origin, so the
						// saved world positions are reproduced exactly.
						Vector3 pos = new Vector3(float.Parse(temp[j]), float.Parse(temp[j+1]), 0.0f);
						var sphere = (GameObject)Instantiate(m_SpherePrefab, Vector3.zero, this.transform.rotation);
						sphere.transform.position = pos;
						sphere.transform.parent = parent.transform;
					}
					childCount++;
					keyName = CHILD_KEY + _idx +"_" + i +"_"+childCount;
				}
				// Applies the same capped-mass rule used when a drawn stroke is released.
				Rigidbody2D body = parent.AddComponent<Rigidbody2D>();
				int sphereCount = parent.transform.childCount;
				if ( sphereCount >= 100 ) sphereCount = 99;
				body.mass = sphereCount;
			}
		}

		private void OnGUI()
		{
			// Reset also resets the question manager; below it the save buttons S1 to S5 are
			// stacked from y 120 and the load buttons L1 to L5 from y 340, 40 pixels apart.
			if ( GUI.Button(new Rect(10,10,200,100), "Reset") )
			{
				Reset();
				m_QMS.Reset();
			}

			for ( int i = 0; i < SAVE_NUM; ++i )
			{

				if ( GUI.Button(new Rect(10,120+(i*40),100,30), "S" + (i+1)) )
				{
					Save(i);
				}

				if ( GUI.Button(new Rect(10,340+(i*40),100,30), "L" + (i+1)) )
				{
					Load(i);
				}
			}
		}
	}
