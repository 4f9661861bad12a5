/*
 * The ball's life source. Each extra life absorbs one bad-beat hit by spawning a shield particle
 * on the ball. A hit when no lives are left sends the BeatBallDied message.
 */
using UnityEngine;
using com.ootii.Messages;

public class BeatBallExtraLives : MonoBehaviour, ILifeSource {
    public int ExtraLives { get; protected set; }

    private void Awake() {
        // This is a static dispatcher setting. It switches to instance-ID addressing so the
        // listener below gets only the bad-beat messages sent to this object.
        MessageDispatcher.RecipientType = EnumMessageRecipientType.INSTANCEID;
        MessageDispatcher.AddListener(gameObject, BadBeat.ConsumedEvent, HandleBadBeatConsumed);
    }

    public void GiveExtraLives(int extraLives) {
        // The sign is ignored: GiveExtraLives(-2) still adds 2.
        ExtraLives += Mathf.Abs(extraLives);
    }

    #region Event Handlers
    private void HandleBadBeatConsumed(IMessage message) {
        // Zero or fewer lives means the hit is fatal and no life is spent.
        if (ExtraLives <= 0) {
            MessageDispatcher.SendMessage(BeatBallEvents.BeatBallDied);
            return;
        }
        var particle = ScriptableObjectSingleton<BBZ_InstanceFactory>.Instance.GetParticleInstance(Particles.ShieldParticle);
        particle.transform.SetParent(transform);
        particle.transform.localPosition = Vector3.zero;
        ExtraLives--;
    }
    #endregion Event Handlers
}

public static class BeatBallEvents {
    public static string BeatBallDied = "BeatBallDied";
}
