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

    // The controller's halves in a level: the left one turns the guy, the right one jumps.
    protected static readonly Vector2 left = new Vector2(200, 240), right = new Vector2(600, 240);

    // A tap at screen pixels, and 0.1 s of play.
    protected static void TapAt(Vector2 point) {
        Host.Tap(point);
        Host.Run(0.1f);
    }

    // A tap on the object where the main camera shows it.
    protected static void Tap(GameObject g) { TapAt(Host.ScreenPoint(g.transform.position)); }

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
