/*
 * Singleton asset holding the color themes, with lookup by name or index and reads of a range. An
 * inspector button grows the list from a text asset of hex codes, one per line. The lines are
 * grouped into themes of five, and the next batch after the themes already present is converted
 * and appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FullInspector;
using UnityEngine;

public class ColorThemesDatabase : ScriptableObjectSingleton<ColorThemesDatabase> {

	#region Serialized Fields

	public TextAsset ColorList;

	[SerializeField] private int _themesToExtract = 10;

	public int Size { get { return ColorThemes.Count; } }

	[SerializeField]
	public List<ColorTheme> ColorThemes { get; protected set; }
	#endregion Serialized Fields

	public List<ColorTheme> GetRangeOfThemes(int startIndex, int count) {
		return ColorThemes.GetRange(startIndex, count);
	}

	public ColorTheme GetThemeByName(string themeName)
	{
		var theme = ColorThemes.FirstOrDefault(t => t.Name == themeName);
		return theme;
	}

	public ColorTheme GetThemeByIndex(int index) {
		return ColorThemes[index];
	}

	[InspectorButton]
	private void ExtractMoreThemes() {
		var allHexCodes = ColorList.text;
		// Splitting on both CR and LF while dropping empty entries means CRLF line ends leave no
		// blank codes.
		var singleHexCodes = allHexCodes.Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries).ToList();
		var numHexColorsPerArray = 5;
		var chunks = singleHexCodes.ChunkBy(numHexColorsPerArray);
		// Example: with 20 themes and _themesToExtract 10 this takes chunks 20 to 29; GetRange
		// throws if fewer than 30 chunks exist.
		var moreColorCodes = chunks.GetRange(Size, _themesToExtract);

		foreach (var colorSet in moreColorCodes) {
			// Starts from an empty list in place of the five white defaults, and the theme's Name
			// is left unset.
			var newTheme = new ColorTheme {Colors =  new List<Color>(numHexColorsPerArray)};

			foreach (var hexCode in colorSet) {
				newTheme.Colors.Add(HexToColor(hexCode));
			}

			ColorThemes.Add(newTheme);
		}
	}

	private Color HexToColor(string hex) {
		Color color;
		ColorUtility.TryParseHtmlString(hex, out color);
		return color;
	}

	public List<ColorTheme> GetDataItems() {
		return ScriptableObjectSingleton<ColorThemesDatabase>.Instance.ColorThemes;
	}
}

[InspectorDropdownName("Color Themes Database")]
public class ColorThemeDatabaseDataSource : IDataSource<IPurchaseItem> {
    public List<IPurchaseItem> GetDataItems() {
        return ScriptableObjectSingleton<ColorThemesDatabase>.Instance.ColorThemes.Cast<IPurchaseItem>().ToList();
    }
}
