/*
 * Reuses Question183 unchanged under this question's class name.
 */
using UnityEngine;

public class Question193 : Question183 {

}
