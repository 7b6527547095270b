/*
 * Plays a particle effect while a collider tagged targetTag is inside this trigger: entering
 * starts it and leaving stops it.
 */
using UnityEngine;

public class SpaciumHitEffect : MonoBehaviour
{
    public string targetTag;
    public ParticleSystem effect;
    
    void Start()
    {
        var question = FindObjectOfType<QuestionBase>();
        // Without a QuestionBase there is no reset hook, but the trigger handling below still
        // runs.
        if (question == null)
        {
            return;
        }

        question.RegisterResetDelegate(() =>
        {
            // On quest reset the effect is stopped and its GameObject is deactivated and then
            // reactivated.
            effect.Stop();
            effect.gameObject.SetActive(false);
            effect.gameObject.SetActive(true);
        });
    }

    void OnTriggerEnter2D ( Collider2D collider )
	{
		if(! collider.gameObject.tag.Equals(targetTag)) return;
		effect.Play();
	}
	
	void OnTriggerExit2D ( Collider2D collider )
	{
		if(! collider.gameObject.tag.Equals(targetTag)) return;
		effect.Stop();
	}
}
