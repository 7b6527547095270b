/*
 * Base for layer scripts: virtual Unity lifecycle hooks plus Initialize and Dispose for subclasses
 * to override, and a LayerInitialized flag cleared in Awake.
 */
using UnityEngine;
using System;

public class LayerBaseScript : MonoBehaviour, IDisposable
{
    public bool LayerInitialized { get; set; }

    protected virtual void Awake() { LayerInitialized = false; }

    protected virtual void Start() { }

    protected virtual void Update()
    {
        if (LayerInitialized)
        {
            return;
        }
    }

    public virtual void Initialize() { }

    public virtual void Dispose() { }
}
