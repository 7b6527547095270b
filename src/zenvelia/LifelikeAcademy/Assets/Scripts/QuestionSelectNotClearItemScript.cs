/*
 * Not-cleared question item that adds nothing to QuestionItemBaseScript's behaviour.
 */
using UnityEngine;

public class QuestionNotClearItemScript : QuestionItemBaseScript 
{
}
