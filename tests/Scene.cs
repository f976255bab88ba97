using System;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part for a test: a clean engine, and objects built as a scene holds them.</summary>
public abstract class Scene
{
    protected Scene() { Host.Reset(); }

    protected static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.SetParent(parent.transform);
        return g;
    }

    /// <summary>A collider on its own object, as the other side of a contact.</summary>
    protected static Collider Body(string tag, GameObject parent = null) { return Make(tag, tag, parent).AddComponent<BoxCollider>(); }
}
