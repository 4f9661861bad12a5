/*
 * A purchasable character entry whose Id is its name, paired with the sprite shown for it.
 */
using UnityEngine;

public class Character : IPurchaseItem {
    #region Serialized Fields
    [SerializeField] public string Id { get { return Name; } }
    [SerializeField]
    public int Price { get; private set; }
    #endregion Serialized Fields

    public string Name { get; set; }
    public Sprite CharacterSprite { get; set; }
}
