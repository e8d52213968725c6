using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in runs one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays on a freshly built island whose first frame has run.</summary>
public abstract class IslandTest
{
    protected readonly Island S = Island.Build();

    protected IslandTest() => Host.Step();

    protected static void Run(float seconds) => Host.Run(seconds);

    protected static void Place(GameObject go, float x, float y, float z) => go.transform.position = new Vector3(x, y, z);

    protected void PlacePlayer(float x, float z, float yaw = 0f)
    {
        Place(S.PlayerRoot, x, 1, z);
        S.PlayerRoot.transform.rotation = Quaternion.Euler(0, yaw, 0);
    }

    protected static void HoldFor(string name, float seconds)
    {
        Island.Hold(name);
        Run(seconds);
        Island.Hold(name, false);
        Host.Step();
    }

    /// <summary>A click, then time for the attack clip to end.</summary>
    protected static void Click()
    {
        Island.Press("Mouse0");
        Run(1f);
    }

    protected Animator Arms => S.Actions.m_Animator;

    protected static List<GameObject> Named(string name) => Host.Objects.Where(o => o.name == name).ToList();

    protected void Give(GameObject item, int count)
    {
        for (int i = 0; i < count; i++)
            S.Inventory.PickUpItem(Object.Instantiate(item));
        Host.Step();
    }
}
