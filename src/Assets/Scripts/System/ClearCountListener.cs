/*
 * A static flag, shared by every instance, says whether a reset is allowed; it is cleared when a
 * clear count starts and set again when it finishes or on Reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearCountListener : MonoBehaviour
{
    private static bool m_IsEnableReset = true;
    public static bool IsEnableReset
    {
        get { return m_IsEnableReset; }
    }

    public static void Reset()
    {
        m_IsEnableReset = true;
    }

    public void OnClearCountStart()
    {
        m_IsEnableReset = false;
    }
    public void OnClearCountFinish()
    {
        m_IsEnableReset = true;
    }
}
