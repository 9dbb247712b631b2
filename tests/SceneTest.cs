using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's world is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, with no listener left on the scripts' static events.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
        foreach (Type type in typeof(BoatEngine).Assembly.GetTypes())
        {
            foreach (EventInfo scriptEvent in type.GetEvents(BindingFlags.Public | BindingFlags.Static))
            {
                type.GetField(scriptEvent.Name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }
    }
}
