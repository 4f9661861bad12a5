/*
 * Singleton asset holding the character list, with lookup by exact name. The data-source class
 * exposes the same list as purchase items.
 */
using System.Collections.Generic;
using System.Linq;
using FullInspector;
using UnityEngine;

public class CharacterDatabase : ScriptableObjectSingleton<CharacterDatabase> {

    #region Serialized Fields

    [SerializeField]
    public List<Character> CharacterList { get; protected set; }
    #endregion Serialized Fields

    public List<Character> GetDataItems() {
        // Reads the list through the singleton Instance rather than through this object.
        return Instance.CharacterList;
    }



    public Character GetCharacterByName(string characterName) {

        // Returns null when no character has that name.
        return CharacterList.FirstOrDefault(character => character.Name.Equals(characterName));
    }

}

[InspectorDropdownName("Character Database")]
public class CharacterDatabaseDataSource : IDataSource<IPurchaseItem> {
    public List<IPurchaseItem> GetDataItems() {
        // Cast and ToList build a new list, so adding or removing items in it does not change the
        // database list.
        return ScriptableObjectSingleton<CharacterDatabase>.Instance.CharacterList.Cast<IPurchaseItem>().ToList();
    }
}
