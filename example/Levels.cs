/*
 * Builds each level's objects by hand so the scene scripts find their fields filled. The builders
 * are registered as Host.levels, where each one's index is its level number. Every level gets a
 * root named "UI" that carries the scene script. Panels meant to stay hidden are placed one
 * Screen.width to the right and made inactive. Any GameObject fields the builder didn't set get a
 * TextLabel from Wire.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's scenes, built as objects the way the scenes would hold them (no art is drawn): level
/// 0 the start menu, 1 car selection, 2 the race, and 3 the ad test screen. Each has a UI root,
/// named "UI", carrying the scene's script with its fields wired.
/// </summary>
public static class Levels
{
    public static void Register()
    {
        // The array order is the level numbering that Application.LoadLevel uses.
        Host.levels = new System.Action[] { StartMenu, SelectCar, Race, AdTest };
    }

    private static void StartMenu()
    {
        GameObject root = Add("UI", null);
        StartUI ui = root.AddComponent<StartUI>();
        ui.welcomePanel = Add("welcomePanel", root);
        // Objects built inactive don't wake when the level loads, because Host.Load enables only
        // the components of active objects.
        ui.exitConfirmPanel = Add("exitConfirmPanel", root, 0, false);
        ui.rankPanel = Ranking("rankPanel", root);
        // Sounds has no parent, so it sits outside the UI root and the screen print skips it.
        GameObject sounds = Add("Sounds", null);
        foreach (FieldInfo field in typeof(StartUI).GetFields())
            if (field.FieldType == typeof(AudioSource))
                field.SetValue(ui, Add(field.Name, sounds).AddComponent<AudioSource>());
    }

    private static void SelectCar()
    {
        GameObject root = Add("UI", null);
        SelectCarUI ui = root.AddComponent<SelectCarUI>();
        ui.ACC_label = Bar("ACC_label", root);
        ui.SPD_label = Bar("SPD_label", root);
        ui.LIFE_label = Bar("LIFE_label", root);
        ui.CTRL_label = Bar("CTRL_label", root);
        // Runs after the four bars are set, so Wire leaves them alone and only fills the fields
        // that are still empty.
        Wire(ui, root);
        // The car table must be loaded before this level is built, since its count sizes every
        // array here.
        int cars = AssetsManager.carData.Count;
        ui.Points = new GameObject[cars];
        ui.locks = new GameObject[cars];
        ui.names = new GameObject[cars];
        GameObject shower = Add("Carshower", null);
        shower.AddComponent<Carshower>();
        for (int i = 0; i < cars; i++)
        {
            ui.Points[i] = Add("point" + (i + 1), root);
            ui.locks[i] = Add("lock" + (i + 1), root);
            ui.names[i] = Add("name" + (i + 1), root);
            // Car i+1 sits at i·Screen.width under the shower. For car 3 that is 2W, and
            // Carshower's tween to -(3-1)·W brings it to 0.
            Add("car" + (i + 1), shower, i * Screen.width);
        }
        Add("LockMC", null).AddComponent<GUITexture>();
    }

    private static void Race()
    {
        GameObject root = Add("UI", null);
        MainGameUI ui = root.AddComponent<MainGameUI>();
        // Wire(ui, dashboard) runs last, so the labels it creates for the remaining fields land
        // under the dashboard.
        GameObject dashboard = ui.mainGamePanel = Add("mainGamePanel", root);
        ui.left_Fill = Bar("left_Fill", dashboard);
        ui.right_Fill = Bar("right_Fill", dashboard);
        ui.life_Fill = Bar("life_Fill", dashboard);
        ui.pausePanel = Add("pausePanel", root, Screen.width, false);
        ui.rankListPanel = Ranking("rankListPanel", root);
        ui.gameOverPanel = Add("gameOverPanel", root, Screen.width, false);
        Wire(ui.gameOverPanel.AddComponent<GameOverUI>(), ui.gameOverPanel);
        ui.readyPanel = Add("readyPanel", root);
        Wire(ui.readyPanel.AddComponent<ReadyUI>(), ui.readyPanel);
        // addScoreTip has no parent, so it stays outside the UI root.
        ui.addScoreTip = Add("addScoreTip", null);
        Wire(ui, dashboard);
    }

    private static void AdTest()
    {
        Add("UI", null).AddComponent<AdunionEntry>();
    }

    private static GameObject Ranking(string name, GameObject parent)
    {
        GameObject panel = Add(name, parent, Screen.width, false);
        TopUI top = panel.AddComponent<TopUI>();
        // Exactly five ranking labels, named rank1 to rank5.
        top.labels = new GameObject[5];
        for (int i = 0; i < 5; i++)
            top.labels[i] = Label("rank" + (i + 1), panel);
        Wire(top, panel);
        return panel;
    }

    /// <summary>
    /// Wires each GameObject field that the scene left empty to a new label named after it.
    /// </summary>
    private static void Wire(MonoBehaviour script, GameObject parent)
    {
        // A field set earlier counts as non-null and is kept as it was.
        foreach (FieldInfo field in script.GetType().GetFields())
            if (field.FieldType == typeof(GameObject) && field.GetValue(script) == null)
                field.SetValue(script, Label(field.Name, parent));
    }

    private static GameObject Label(string name, GameObject parent)
    {
        GameObject label = Add(name, parent);
        label.AddComponent<TextLabel>();
        return label;
    }

    private static GameObject Bar(string name, GameObject parent)
    {
        GameObject bar = Add(name, parent);
        bar.AddComponent<FillBar>();
        return bar;
    }

    private static GameObject Add(string name, GameObject parent, float x = 0, bool active = true)
    {
        GameObject g = new GameObject(name);
        // A null parent makes a top-level object. The x offset is local to the parent.
        g.transform.parent = parent == null ? null : parent.transform;
        g.transform.localPosition = new Vector3(x, 0, 0);
        if (!active)
            g.SetActiveRecursively(false);
        return g;
    }
}
