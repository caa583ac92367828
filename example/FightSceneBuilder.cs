/*
 * Builds in code the objects the fight scene holds once loaded: a camera that carries the UI
 * canvas, two background roots, and one manager object with the character loader, drop manager and
 * fight manager. BGRoot gets two layouts, "Normal" and "Other". Each layout holds a player base at
 * x -8 and an enemy base at x 8. Base, called from Layout, which is called from Build, gives each
 * base a Character and a BloodPanel, plus child "blood" Image and "hud" HUDText objects wired into
 * that panel. Child is the shared step that makes a named object under a parent.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// What the fight scene ("FightScene", "FightScene_Test") holds, as the engine would load it.
/// </summary>
public static class FightSceneBuilder
{
    public static void Build()
    {
        var camera = new GameObject("MainCamera");
        // The MainCamera tag is what Unity's Camera.main looks for.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraMove>();
        // The UI root is drawn by the camera, so it moves with it.
        new GameObject("Canvas").transform.SetParent(camera.transform, false);

        var bgRoot = new GameObject("BGRoot");
        bgRoot.tag = "BGRoot";
        Layout(bgRoot.transform, "Normal");
        Layout(bgRoot.transform, "Other");
        Child(bgRoot.transform, "BG1");
        Child(bgRoot.transform, "BG2");
        var bgRoot1 = new GameObject("BGRoot1");
        Child(bgRoot1.transform, "BG0");
        Child(bgRoot1.transform, "BG1");
        Child(bgRoot1.transform, "BG2");

        var manager = new GameObject("FightSceneManager");
        var loader = manager.AddComponent<CharacterLoader>();
        // The four ground spawn points step 0.4 in x from 7 to 8.2, all at y -1.8, the same height
        // as Character.GROUND_Y. The three sky points rise from (7, 1) to (8, 3).
        loader.groundBornPosition = new[] { new Vector3(7, -1.8f, 0), new Vector3(7.4f, -1.8f, 0), new Vector3(7.8f, -1.8f, 0), new Vector3(8.2f, -1.8f, 0) };
        loader.skyBornPosition = new[] { new Vector3(7, 1, 0), new Vector3(7.5f, 2, 0), new Vector3(8, 3, 0) };
        manager.AddComponent<DropPackManager>();
        manager.AddComponent<FightSceneManager>();
    }

    private static Transform Child(Transform parent, string name)
    {
        var child = new GameObject(name).transform;
        // Passing false keeps the child's local coordinates, so later localPosition values are
        // relative to the parent.
        child.SetParent(parent, false);
        return child;
    }

    private static void Layout(Transform bgRoot, string name)
    {
        var layout = Child(bgRoot, name);
        Base(layout, "PlayerBase", -8);
        Base(layout, "EnemyBase", 8);
    }

    private static void Base(Transform layout, string name, float x)
    {
        var go = Child(layout, name).gameObject;
        // A y of -1.6 puts each base 0.2 above Character.GROUND_Y.
        go.transform.localPosition = new Vector3(x, -1.6f, 0);
        go.AddComponent<Character>();
        var panel = go.AddComponent<BloodPanel>();
        panel.bloodBar = Child(go.transform, "blood").gameObject.AddComponent<Image>();
        panel.hudText = Child(go.transform, "hud").gameObject.AddComponent<HUDText>();
    }
}
