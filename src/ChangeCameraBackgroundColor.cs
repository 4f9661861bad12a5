/*
 * Sets the attached camera's background to the watched theme color each time a color theme is
 * selected.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ChangeCameraBackgroundColor : ColorThemePickerObserver {
    private Camera _camera;
    
    protected override void Awake() {
        base.Awake();
        _camera = GetComponent<Camera>();
    }
    protected override void OnColorChanged(Color newColor) {
        _camera.backgroundColor = newColor;
    }
}
