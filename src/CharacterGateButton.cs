using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Determines if a purchase test passes, and if so, selects a Character.
/// The purchase test will be based on whether the user already owns the Character in question, or
/// if they have enough Tokens to complete a Token purchase, which will add the Character to their libary if successful.
/// The Character will be chosen here using the ICharacterSelector interface.
/// </summary>
public class CharacterGateButton : PurchaseGateButton
{
    [SerializeField]
    private Text _priceLabel;
    [SerializeField]
    private Image _characterImage;

    /// <summary>
    /// This is null if the item is not a Character.
    /// </summary>
    private Character CharacterToLoad { get { return ItemToBuy as Character; } }
    
    protected override void OnInitialized()
    {
        _characterImage.sprite = CharacterToLoad.CharacterSprite;
    }

    protected override void OnPurchaseTestPassed()
    {
        SelectCharacter(CharacterToLoad);
    }

    private void SelectCharacter(Character character)
    {
        var characterSelector = SBB_Player.Instance.GetPlayerComponent<ICharacterSelector>();
        characterSelector.SelectCharacter(character);
    }

    protected override void OnGateButtonLocked()
    {
        ShowPriceLabel(true);
        ShowCharacterImage(false);
    }

    protected override void OnGateButtonUnlocked()
    {
        ShowPriceLabel(false);
        ShowCharacterImage(true);
    }

    private void ShowPriceLabel(bool show)
    {
        // The price shows only while locked, and the label is cleared when unlocked.
        _priceLabel.text = show ? CharacterToLoad.Price.ToString() : string.Empty;
    }

    private void ShowCharacterImage(bool show)
    {
        // A locked character is drawn as a black silhouette.
        _characterImage.color = show ? Color.white : Color.black;
    }
}
