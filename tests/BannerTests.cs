using UnityEngine;
using Xunit;

public class BannerTests
{
    [Fact]
    public void SceneBannerShowsTheNamedSlotAndHidesWithItsObject()
    {
        IxneliaAdManager.MyAd[] slots = Game.Use(Game.Slots());
        BannerHandler handler = Game.Scene<BannerHandler>();

        handler.ShowBannerAd("bottom");
        Assert.True(slots[3].banner.Shown);
        // Slot 0 is also a banner, but asking for "bottom" by name must leave it unrequested.
        Assert.Null(slots[0].banner);

        handler.gameObject.SetActive(false);
        Assert.False(slots[3].banner.Shown);

        handler.gameObject.SetActive(true);
        handler.ShowBannerAd("bottom");
        Object.Destroy(handler.gameObject);
        Assert.False(slots[3].banner.Shown);
    }

    [Fact]
    public void StaticBannerShowsTheIndexedSlotUntilHidden()
    {
        IxneliaAdManager.MyAd[] slots = Game.Use(Game.Slots());

        BannerHandlerStatic.ShowBannerAd(3);
        Assert.True(slots[3].banner.Shown);
        Assert.Null(slots[0].banner);

        BannerHandlerStatic.HideAndDestroy();
        Assert.False(slots[3].banner.Shown);
    }
}
