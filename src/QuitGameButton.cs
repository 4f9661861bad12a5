/*
 * Quits the application when the button is clicked.
 */
using DoozyUI;

public class QuitGameButton : UIButtonOnClickAction
{
    protected override void HandleOnClickEvent()
    {
        UnityEngine.Application.Quit();
    }
}
