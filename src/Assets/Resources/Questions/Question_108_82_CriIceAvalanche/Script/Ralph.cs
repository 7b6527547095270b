using UnityEngine;

public class Ralph : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		GameObject[] hand_parts_list = {GameObject.Find("parts_ralph_ninoude"), GameObject.Find("parts_ralph_ude"), GameObject.Find("parts_ralph_te")};
		GameObject[] quest_items_list = GameObject.FindGameObjectsWithTag("quest_item");
		
		for(int i = 0; i < hand_parts_list.Length; i++){
			Collider2D hand_parts_collider = hand_parts_list[i].GetComponent<Collider2D>();
			for(int j = 0; j < quest_items_list.Length; j++){
				if(System.Array.IndexOf(hand_parts_list, quest_items_list[j]) == -1){
					Collider2D quest_item_collider = quest_items_list[j].GetComponent<Collider2D>();
					Physics2D.IgnoreCollision(hand_parts_collider, quest_item_collider);
				}
			}
		}
		
		#if UNITY_EDITOR || UNITY_STANDALONE
		if(!ExtendUtil.IsInGame()){ return; }
		#endif
		
		for(int i = 0; i < quest_items_list.Length; i++){
			quest_items_list[i].transform.parent.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
		}
	}
}
