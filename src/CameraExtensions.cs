/*
 * Extension methods that give the world-space extents of an orthographic camera's view. They use
 * the camera position, the orthographicSize (half the view height) and the screen aspect ratio.
 */
using UnityEngine;

public static class CameraExtensions {
    public static Bounds GetBounds(this Camera camera) {
        // Evaluated left to right in float, so there is no integer division. Example: size 5 on
        // 1920x1080 gives a half width of about 8.89 and bounds of about 17.78 by 10.
        var cameraWidth = camera.orthographicSize*Screen.width/Screen.height;
        // The z extent is zero, so the bounds are flat at the camera's depth.
        var screenBounds = new Bounds( camera.transform.position, new Vector3(cameraWidth * 2.0f, camera.orthographicSize * 2.0f, 0.0f));
        return screenBounds;
    }

    public static float GetMaxX(this Camera camera) {
        var cameraWidth = camera.orthographicSize * Screen.width / Screen.height;
        var maxX = camera.transform.position.x + cameraWidth;
        return maxX;
    }

    public static float GetMinX(this Camera camera) {
        var cameraWidth = camera.orthographicSize * Screen.width / Screen.height;
        var minX = camera.transform.position.x - cameraWidth;
        return minX;
    }

    public static float GetMaxY(this Camera camera) {
        var maxY = camera.transform.position.y + camera.orthographicSize;
        return maxY;
    }

    public static float GetMinY(this Camera camera) {
        var minY = camera.transform.position.y - camera.orthographicSize;
        return minY;
    }
}
