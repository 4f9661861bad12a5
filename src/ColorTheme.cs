/*
 * A serializable, purchasable theme of five colors by default, read by position. An inspector
 * button selects it on the player's theme picker by looking up its name in the themes database.
 */
using System;
using System.Collections.Generic;
using FullInspector;
using UnityEngine;

[Serializable]
public class ColorTheme : IPurchaseItem {
    public string Name;
    public List<Color> Colors = new List<Color>(5) { Color.white, Color.white, Color.white, Color.white, Color.white };
    public int Size { get { return Colors.Count; } }

    [InspectorButton]
    private void Select() {
        // The lookup returns the first theme with this name, so themes with the same name always
        // select the first one.
        Singleton<SBB_Player>.Instance.GetPlayerComponent<IColorThemePicker>().SelectColorTheme(ScriptableObjectSingleton<ColorThemesDatabase>.Instance.GetThemeByName(Name));
    }

    [HideInInspector] public string Id { get { return Name; } }
    public int Price { get; protected set; }

    public Color this[int index] {
        get { return Colors[index]; }
    }
}
