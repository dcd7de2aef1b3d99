using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts' singletons and lists are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scene 1 with the start program's builder, in a save folder of its own, and plays it
/// through the start program's commands.
/// </summary>
public abstract class Play : IDisposable
{
    readonly string saves = Path.Combine(Path.GetTempPath(), "rpg-saves-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        Application.persistentDataPath = saves;
        Application.quitRequested = false;
        Input.mouseHeld = false;
        PlayerHolder.SettingsButtonOver = false;
        Scenes.Register();
        Engine.LoadScene(1);
        Engine.Frame();
    }

    public void Dispose()
    {
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
    }

    protected static Player_Stat Stat { get { return Player_Stat.PlayerStat; } }

    protected static Battle_script Battle { get { return Battle_script.Battle_stat; } }

    protected static void Do(string line) { Program.Command(line); }

    protected static void Wait(double seconds) { Engine.Run(seconds); }

    protected static GameObject Obj(string name) { return Program.Find(name); }

    protected static T Get<T>(string name) where T : class { return Program.Find(name).GetComponent<T>(); }

    protected static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }

    protected static drop_item_scr[] Drops()
    {
        return Engine.objects.Where(o => o.name == "Item_Drop(Clone)").Select(o => o.GetComponent<drop_item_scr>()).ToArray();
    }

    /// <summary>The title, then a new run with the hero chosen, through the teleport.</summary>
    protected static void NewGame()
    {
        Wait(4.3);
        Do("call first_menu NEW_GAME");
        Wait(6.6);
    }

    protected static void Strong()
    {
        Stat.Stat_Ap = 100000;
        Stat.Stat_Hp = 100000;
        Stat.CHANGE_ALL_STATUS();
    }

    /// <summary>Enters the start zone and meets an enemy there.</summary>
    protected static void MeetEnemy()
    {
        Do("touch Zone_Coll#0 Player_Zone_Coll");
        Do("call Player_Stat Monstr_spawn");
        Wait(1);
        Do("touch enemy_attack_scr");
    }
}
