using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scene afresh, with its own PlayerPrefs file, and reads what it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string Prefs = Path.GetTempFileName();
    readonly StringWriter Output = new StringWriter();
    readonly TextWriter Console0 = Console.Out;
    protected GrillManager GM => Example.GM;

    protected GameTest()
    {
        File.Delete(Prefs);
        Console.SetOut(Output);
        Example.Build(Prefs);
    }

    public void Dispose()
    {
        Console.SetOut(Console0);
        File.Delete(Prefs);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            Example.Run(c);
        }
    }

    // What the game printed since the last call.
    protected string Said()
    {
        string s = Output.ToString();
        Output.GetStringBuilder().Clear();
        return s;
    }

    protected string Arrows() => Example.Screen().Split("arrows:")[1].Split('|')[0].Trim();

    protected void Level1() => Do("button HidePOP_Start true", "button SelectLevel 1", "wait 4");

    // Fills the current tray from the bowls and the grill, as a player would.
    protected void Serve()
    {
        foreach (OrderItemInfo slot in GM.CurrentTray.Burger)
        {
            if (slot.Type == GrillManager.AllTypes.Baked_Product)
            {
                Do("click Bowl_Raw_Product", "drop Grill", "wait 5.1");
                GrillSpot spot = GM.GrillSpots.First(s => s.CurrentItemType == slot.SecondaryType);
                Do("click " + spot.gameObject.name + "_" + slot.SecondaryType, "drop Tray");
            }
            else
            {
                Do("click Bowl_" + slot.Type, "drop Tray");
            }
        }
        foreach (OrderItemInfo side in GM.CurrentTray.SideOrders)
        {
            Do("button SwitchCameraPosition 2", "click Bowl_" + side.Type, "drop Tray");
        }
    }

    protected void ServeAndWait()
    {
        Serve();
        Do("wait 4.5");
    }
}
