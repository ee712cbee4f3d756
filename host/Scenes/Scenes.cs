// The scenes in build order, each with the builder that makes its objects (the scene files are not here).
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        LayerMask.Names[0] = "Default";
        LayerMask.Names[2] = "Ignore Raycast";
        LayerMask.Names[5] = "UI";
        LayerMask.Names[8] = "Waypoint";
        LayerMask.Names[9] = "ActionCollider";
        LayerMask.Names[11] = "Escenario";
        Add("MenuInicio", MenuInicio);
        Add("ModoHistoria", ModoHistoria);
        Add("Vestuario", Vestuario);
        Add("Store", Store);
        Add(MenuOnOffline.MainGameSceneName, Juego);
        Add("Cutscenes", Cutscenes);
    }

    static void Add(string name, System.Action build)
    {
        Engine.Scenes.Add(name);
        Engine.Builders[name] = build;
    }
}
