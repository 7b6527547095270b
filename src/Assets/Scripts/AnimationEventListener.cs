/*
 * Gives outside code three events: animation start, animation end, and a string-carrying event.
 * The three public On… methods fire them by invoking the private delegates that the event
 * accessors add to and remove from.
 */
using UnityEngine;
using System;

public class AnimationEventListener : MonoBehaviour
{
    private Action m_onAnimationStart;
    private Action m_onAnimationEnd;
    private Action<string> m_onAnimationEvent;

    public event Action onAnimationStartAction
    {
        add
        {
            m_onAnimationStart += value;
        }
        remove
        {
            m_onAnimationStart -= value;
        }
    }

    public event Action onAnimationEndAction
    {
        add
        {
            m_onAnimationEnd += value;
        }
        remove
        {
            m_onAnimationEnd -= value;
        }
    }

    public event Action<string> onAnimationEventAction
    {
        add
        {
            m_onAnimationEvent += value;
        }
        remove
        {
            m_onAnimationEvent -= value;
        }
    }

    public void OnAnimationStart()
    {
        m_onAnimationStart();
    }

    public void OnAnimationEvent(string pInfo)
    {
        m_onAnimationEvent(pInfo);
    }

    public void OnAnimationEnd()
    {
        m_onAnimationEnd();
    }

    /// <summary>
    /// An empty handler is added to each delegate, so OnAnimationStart, OnAnimationEvent and
    /// OnAnimationEnd can invoke the delegates without a null check, even when no listener ever
    /// subscribed.
    /// </summary>
    private void Awake()
    {
        m_onAnimationStart += () => { };
        m_onAnimationEnd += () => { };
        m_onAnimationEvent += (string pInfo) => { };
    }
}
