// Plays the Unity engine's part on the stand-in in stubs/: builds what the scenes hold, feeds the clicks, runs frames.
using System;
using Mirelix;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the slot game's scene holds, wired as the scene would wire it.
/// </summary>
public class SlotScene
{
    public SlotMenuController menu;
    public Shop_Data_File shop;
    public FeatureGoofySettingsController window;
    public GameObject soundPanel;
    public Button soundClose;

    /// <summary>
    /// Add attaches each component as soon as its object exists, so its Awake runs before any field
    /// below is set; the fields are first seen from Start on, which the first RunFrames call runs.
    /// </summary>
    public SlotScene(bool withSoundPanel)
    {
        menu = Add<SlotMenuController>(null);
        menu.balanceText = Add<Text>(menu.transform);
        Add<SlotController>(null);
        shop = Add<Shop_Data_File>(null);
        shop.ISREQUIREDIAP = true;
        shop.StartintAmounts = 1000;
        shop.ShopPanel = new GameObject();
        shop.CollectButton = new GameObject();
        shop.CreditButton = new GameObject();
        shop.ShopButton = new GameObject();
        window = Add<FeatureGoofySettingsController>(null);
        window.holesPlayedText = Add<Text>(window.transform);
        window.creditText = Add<Text>(window.transform);
        window.freeGames = Add<Text>(window.transform);
        // There are twenty holes, 1 to 20 in Main's arguments. Each hole is a child of the
        // window's transform, so a search of the window's children reaches its Button.
        window.holeButtons = new HoleButton[20];
        for (int i = 0; i < 20; i++)
        {
            HoleButton hole = window.holeButtons[i] = Add<HoleButton>(window.transform);
            hole.button = hole.gameObject.AddComponent<Button>();
            hole.countText = Add<Text>(hole.transform);
            hole.infoText = Add<Text>(hole.transform);
            hole.Gopher = Add<Image>(hole.transform);
            // All three start disabled. Shown prints a disabled Text as empty, and Main prints
            // "gopher" only for an enabled image.
            hole.countText.enabled = hole.infoText.enabled = hole.Gopher.enabled = false;
        }
        if (withSoundPanel)
        {
            // The panel is a root object, and its close button is a child of it that calls the
            // window's SoundClose_Click.
            soundPanel = Add<FeatSoundSettngs>(null).gameObject;
            soundClose = Add<Button>(soundPanel.transform);
            soundClose.onClick.AddListener(window.SoundClose_Click);
        }
    }

    /// <summary>
    /// The Rigidbody is added after AddSnowForce's Awake has already run, so callers run one frame,
    /// which runs Start, before pushing.
    /// </summary>
    public static AddSnowForce Vehicle()
    {
        AddSnowForce snow = Add<AddSnowForce>(null);
        snow.gameObject.AddComponent<Rigidbody>();
        snow.SpeedLimit = 30;
        return snow;
    }

    /// <summary>
    /// A null parent makes a root object.
    /// </summary>
    static T Add<T>(Transform parent) where T : Component, new()
    {
        GameObject child = new GameObject();
        child.transform.parent = parent;
        return child.AddComponent<T>();
    }
}

public static class Program
{
    static string Shown(Text text)
    {
        return text.enabled ? text.text : "";
    }

    public static void Main(string[] args)
    {
        // The splash object is made while scene 0 is active, so the scene load removes it with the
        // rest of scene 0.
        new GameObject().AddComponent<sciptload>();
        float seconds = 0;
        // Each pass runs one 0.02 s frame and then adds it to seconds. The loop has no upper bound
        // and stops only once the active scene changes.
        for (; SceneManager.GetActiveScene().buildIndex == 0; seconds += 0.02f)
            Engine.RunFrames(0.02f);
        Console.WriteLine($"Splash: scene 0 -> scene {SceneManager.GetActiveScene().buildIndex} after {seconds:0.00} s");

        // Made after the load, so every object of the slot scene belongs to the new active scene.
        SlotScene scene = new SlotScene(true);
        FeatureGoofySettingsController window = scene.window;
        // This frame runs Start on each new component, which for example shows the stored balance.
        Engine.RunFrames(0.02f);
        Console.WriteLine($"Balance {scene.menu.balanceText.text}; shop button {scene.shop.ShopButton.activeSelf}, collect and credit buttons {scene.shop.CollectButton.activeSelf && scene.shop.CreditButton.activeSelf}");
        foreach (string number in args)
        {
            // Arguments must be whole numbers from 1 to 20. Anything else throws, either in
            // int.Parse or in the array index.
            HoleButton hole = window.holeButtons[int.Parse(number) - 1];
            if (!hole.button.interactable || !hole.gameObject.activeInHierarchy)
            {
                Console.WriteLine($"Hole {number} can't be pressed");
                continue;
            }
            // The listeners are invoked directly, like a click. The check above keeps disabled or
            // hidden holes out.
            hole.button.onClick.Invoke();
            Console.WriteLine($"Hole {number}: {Shown(hole.countText)} {Shown(hole.infoText)}{(hole.Gopher.enabled ? "gopher" : "")}; holes played {window.holesPlayedText.text}, free games {window.freeGames.text}, credit {window.creditText.text}");
            // One frame after each press lets calls fall due that were timed from it.
            Engine.RunFrames(0.02f);
        }
        // Waits up to 100 frames, or 2 s, for the panel to show.
        for (int i = 0; i < 100 && !scene.soundPanel.activeSelf; i++)
            Engine.RunFrames(0.02f);
        if (scene.soundPanel.activeSelf)
        {
            Console.WriteLine("Sound panel shows; pressing its close button");
            scene.soundClose.onClick.Invoke();
        }
        Engine.RunFrames(2);
        Console.WriteLine($"Slot has {SlotController.Instance.freeGamesToPlay} free games to play; balance {scene.menu.balanceText.text}");

        AddSnowForce snow = SlotScene.Vehicle();
        Engine.RunFrames(0.02f);
        // The test expects a push only when the first value passes SpeedLimit, 30, as 40 does
        // here.
        snow.RefuseThebrake(40);
        snow.RefuseThebrake(3);
        // Each pass runs 50 frames, one second, and prints the z velocity until RefuseTheBrake
        // turns false.
        for (seconds = 1; snow.RefuseTheBrake; seconds++)
        {
            Engine.RunFrames(1);
            Console.WriteLine($"Snow push {seconds} s: velocity {snow.Rb.velocity.z:0}");
        }
    }
}
