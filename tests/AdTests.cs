/*
 * Drives the game-over rewarded ad buttons through the GameTest helpers, and checks what the
 * loading screen, the info prompt and AdPlayer's current request show at each step.
 */
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Rewarded ad requests from the game-over menu: the loading screen, the time-out and ads that grant nothing.
/// </summary>
public class AdTests : GameTest
{
    [Fact]
    public void AdRequest_ShowsLoadingUntilDoneAndTimesOutWithANotice()
    {
        Play(0);
        Assert.True(Click("Multiplier Button"));
        Assert.Equal("Loading Screen", Visible()[0]);
        var request = AdPlayer.Instance.CurrentRequest;
        Assert.Equal(ERequestStatus.AttemptingRequest, request.Status);
        // A request made while another is pending gets a DummyRequest and does not replace
        // CurrentRequest.
        var second = AdPlayer.Instance.SendShowAdRequest(new UnityRewardedAdvertisement(null));
        Assert.IsType<DummyRequest>(second);
        Assert.Equal(ERequestStatus.AttemptingRequest, second.Status);

        // The time-out falls between 3.9 and 4.1 seconds after the click.
        Wait(3.9f);
        Assert.False(request.IsDone);
        Wait(0.2f);
        Assert.Equal(ERequestStatus.RequestTimedOut, request.Status);
        Assert.Equal(new[] { "Info Prompt", "Game Over" }, Visible());
        Assert.Equal("Unable to request rewarded video. Please check your internet connection.", Text("Info Text"));
        Assert.False(AdMultiplierButton.MultiplierEnabled);
        // After a time-out, a new request is a fresh object.
        Assert.NotSame(request, AdPlayer.Instance.SendShowAdRequest(new UnityRewardedAdvertisement(null)));
    }

    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void Ad_SkippedOrFailed_GrantsNothing(ShowResult result)
    {
        // The ad is ready and ends with the given result, so the request succeeds but grants
        // neither the multiplier nor the extra life.
        Advertisement.Ready = true;
        Advertisement.NextResult = result;
        Play(1);
        Click("Multiplier Button");
        Click("Extra Life Button");
        Assert.Equal(ERequestStatus.RequestedSuccessfully, AdPlayer.Instance.CurrentRequest.Status);
        Assert.Equal(new[] { "Game Over" }, Visible());
        Assert.False(AdMultiplierButton.MultiplierEnabled);
        Assert.Null(Scene.Find("Multiplier Active"));

        BackToMenu();
        Play(1);
        Assert.Equal("Game Over", Visible()[0]);
        // Two games started with Play(1) total 2 beats, so nothing was doubled.
        Assert.Equal(2, Scene.Player.TotalCollectedBeats.Value);
    }
}
