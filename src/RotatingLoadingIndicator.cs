/*
 * Spins the object around its local Z axis while it is enabled. Enabling resets the rotation and
 * starts an endless two-second 360-degree loop, and disabling kills the tween.
 */
using DG.Tweening;
using FullInspector;
using UnityEngine;

public class RotatingLoadingIndicator : BaseBehavior
{
    private void OnEnable()
    {
        transform.localRotation = Quaternion.identity;
        PlayRotateAnimation();
    }

    private void OnDisable()
    {
        transform.DOKill();
    }

    [InspectorButton]
    private void PlayRotateAnimation()
    {
        var dir = Vector3.forward;
        transform
            .DOLocalRotate(dir * 360, 2.0f, RotateMode.FastBeyond360)
            .SetLoops(-1);
    }
}
