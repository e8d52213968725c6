/*
 * Builds the island once and runs one frame, then reads commands from standard input until it
 * ends. Each line is applied to the island or the host: hold, release and press drive buttons;
 * axis and turn set input and view; wait advances time; use clicks an inventory slot; show prints
 * the game state. Blank lines and lines starting with "#" are skipped. A command whose word count
 * or numbers do not fit its guard falls to the default and is reported as unknown.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: builds the island and plays the host's part, reading one input line at a time from
/// standard input until its end.
/// </summary>
public static class Program
{
    /// <summary>
    /// Numbers are parsed with the invariant culture, so "0.5" reads the same whatever the system
    /// locale.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    public static void Main()
    {
        var island = Island.Build();
        Host.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces count as one separator, so "  press   E" gives ["press", "E"].
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            // Only the command word is lowered; key and axis names keep their case.
            switch (words[0].ToLower())
            {
                case "hold" when words.Length == 2:
                    Island.Hold(words[1]);
                    break;
                case "release" when words.Length == 2:
                    Island.Hold(words[1], false);
                    break;
                case "press" when words.Length == 2:
                    Island.Press(words[1]);
                    break;
                case "click":
                    Island.Press("Mouse0");
                    break;
                // The axis is set directly; a later hold or release recomputes Vertical,
                // Horizontal and LeftRight and overwrites them.
                case "axis" when words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, Invariant, out var value):
                    Input.SetAxis(words[1], value);
                    break;
                case "turn" when words.Length >= 2 && float.TryParse(words[1], NumberStyles.Float, Invariant, out var yaw):
                    // The yaw turns the root relative to its current facing, while an optional
                    // pitch sets the camera's angle absolutely.
                    island.PlayerRoot.transform.Rotate(new Vector3(0, yaw, 0));
                    if (words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, Invariant, out var pitch))
                        island.MainCamera.transform.localRotation = Quaternion.Euler(pitch, 0, 0);
                    break;
                case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, Invariant, out var seconds):
                    Host.Run(seconds);
                    break;
                // Only slot numbers 0 to 5 (the Slots length) pass; others are reported as unknown
                // lines.
                case "use" when words.Length == 2 && int.TryParse(words[1], out var slot) && slot >= 0 && slot < island.Slots.Length:
                    // As Unity's event system does, a click reaches a slot's button only while it is shown.
                    if (island.Slots[slot].gameObject.activeInHierarchy)
                        island.Slots[slot].UseSlotItem();
                    else
                        Console.WriteLine("the inventory is closed: no slot to click");
                    break;
                case "toggle":
                    // Flips the toggle's state.
                    island.Toggle.isOn = !island.Toggle.isOn;
                    break;
                case "show":
                    Show(island);
                    break;
                default:
                    Console.WriteLine("unknown line, skipped: " + line);
                    break;
            }
        }
    }

    /// <summary>
    /// activeInHierarchy is false when any parent is inactive, so a child of a hidden panel reads
    /// "off".
    /// </summary>
    static string OnOff(GameObject go) => go.activeInHierarchy ? "on" : "off";

    static void Show(Island island)
    {
        var player = island.Player;
        var sun = island.Sun;
        // Hours are the whole part of TimeOfDay and minutes the fraction times 60, so 13.75 prints
        // as 13:45.
        Console.WriteLine($"--- {Time.time:F1} s, {(int)sun.TimeOfDay:00}:{(int)(sun.TimeOfDay % 1 * 60):00} {(sun.isDay ? "day" : "night")}" +
                          $"{(island.GameManager.IsGamePaused ? ", paused" : "")}, scene asked for: {SceneManager.RequestedScene ?? "none"}");
        Console.WriteLine($"health {player.health:F0}  thirst {player.thirst:F0}  hunger {player.hunger:F0}  energy {player.energy:F2}" +
                          $"{(player.IsRecharginEnergy ? " (recharging)" : "")}{(player.IsDead ? "  DEAD" : "")}");
        Console.WriteLine($"position {island.PlayerRoot.transform.position}  weapon {island.Actions.Weapons[island.Actions.activeWeapon].name}" +
                          $"  inventory {OnOff(island.InventoryPanel)}  ring menu {OnOff(island.RingMenu)}  swimming {island.PlayerRoot.GetComponent<PlayerUnderwater>().isSwimng}");
        Console.WriteLine("slots: " + string.Join(" | ", island.Slots.Select(s => s.isUsed ? $"{s.GetItemIcon().name} x{s.cantItem}" : "-")));
        Console.WriteLine($"notification: {(island.Notification.activeInHierarchy ? island.GameManager.NotificationText.text : "-")}" +
                          $"  state panel: {OnOff(island.StatesUI)}  damage overlay: {OnOff(island.Damage)}  music {OnOff(island.Music)}");
        Vector3 here = island.PlayerRoot.transform.position;
        // Lists active root objects with a collider within 12 m, nearest first, leaving out the
        // player and the ground.
        var near = Host.Objects.Where(o => o.transform.parent == null && o != island.PlayerRoot && o.activeInHierarchy && o.GetComponent<Collider>() != null)
            .Select(o => (o, d: Vector3.Distance(o.transform.position, here))).Where(n => n.d <= 12f && n.o.name != "TerrainIsland")
            .OrderBy(n => n.d);
        foreach (var (o, d) in near)
            Console.WriteLine($"  near: {o.name} at {d:F1} m{State(o)}");
    }

    static string State(GameObject o)
    {
        // Takes the Health of the first of these components found; if none is present, the result
        // is null and no health is printed.
        var health = o.GetComponent<Tree>()?.Health ?? o.GetComponent<Box>()?.Health ?? o.GetComponent<Animal>()?.Health ??
                     o.GetComponent<EnemyZombie>()?.Health ?? o.GetComponent<Mutant>()?.Health ?? o.GetComponent<NightMonster>()?.Health;
        // Matches the hidden "Prompt" child that pickups and the door create as their first child,
        // counting it only while it is itself active.
        var prompt = o.transform.childCount > 0 && o.transform.GetChild(0).name == "Prompt" && o.transform.GetChild(0).gameObject.activeSelf;
        return (health.HasValue ? $", health {health}" : "") + (prompt ? ", prompt shown" : "");
    }
}
