using DG.Tweening;
using UnityEngine;

/// <summary>
/// Moves the object a fixed distance along a direction with a DOTween local-move tween. IsMoving
/// stays set until the tween completes, so calls made during a move are dropped.
/// </summary>
public class TweenBasedMotor : SBB_BaseBehavior
{
    protected bool IsMoving;

    [Tooltip("The time taken to move.")] [SerializeField]
    protected float MoveTime = .2f;

    [SerializeField] protected float MoveDistance = 2;

    public void Move(Vector2 direction)
    {
        if (IsMoving)
            return;

        IsMoving = true;

        var startPosition = (Vector2) transform.localPosition;
        // The direction is normalized, so its length does not matter; a zero vector gives no
        // movement but still blocks moves for MoveTime, and z becomes 0 through the Vector2
        // conversion.
        var movePosition = startPosition + direction.normalized * MoveDistance;

        transform.DOLocalMove(movePosition, MoveTime)
            .OnComplete(OnCompleteMoveCallback)
            .SetEase(Ease.OutBack);
    }

    private void OnCompleteMoveCallback()
    {
        IsMoving = false;
    }
}
