using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, with the example's scene builder and its log kept.
public abstract class EngineTest {
    protected readonly List<string> log = new List<string>();

    protected EngineTest() {
        Host.Reset();
        Button.lockAllButtons = false;
        Host.log = log.Add;
        Host.sceneBuilder = Scenes.Build;
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    // A tap on the object where the main camera shows it, and 0.1 s of play.
    protected static void Tap(GameObject g) {
        Host.Tap(Host.ScreenPoint(g.transform.position));
        Host.Run(0.1f);
    }

    protected static void Click(float x, float y) {
        Host.Click(new Vector2(x, y));
        Host.Run(0.1f);
    }

    // Loads a level and plays until GuyStarter has handed the guy to GuyMove.
    protected static GameObject StartLevel(string level = "1_level_1") {
        Host.Load(level);
        Host.Run(4.2f);
        return GameObject.FindWithTag(Tags.guy);
    }

    protected static void Touch(string name, bool enter = true) {
        Scenes.Contact(GameObject.FindWithTag(Tags.guy), Find(name), enter);
    }

    protected static void SetStatic(Type type, string field, object value) {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    protected void NoErrors() { Assert.DoesNotContain(log, l => l.StartsWith("Error")); }
}
