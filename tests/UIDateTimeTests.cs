/*
 * Renders UIDateTime with a set browser zone name and offset, and checks the value shown in the
 * given format.
 */
using Bunit;
using com.seltenex.UI.WASM.Components;
using com.seltenex.UI.WASM.Extensions;

namespace com.seltenex.UI.Tests;

public class UIDateTimeTests : BunitContext
{
    private static readonly DateTime NewYearUtc = new(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public UIDateTimeTests() => Services.AddUIDateTimeContext();

    private IRenderedComponent<UIDateTime> RenderIn(string zone, int offsetMinutes, DateTime? value)
    {
        // Plans both interop answers before rendering, so each test picks its own zone name and
        // offset.
        JSInterop.Setup<int>("getTimezoneOffsetMinutes").SetResult(offsetMinutes);
        JSInterop.Setup<string?>("getTimezoneName").SetResult(zone);
        return Render<UIDateTime>(ps => ps
            .Add(p => p.DateTimeValue, value)
            .Add(p => p.Format, "yyyy-MM-dd HH:mm"));
    }

    [Fact]
    public void ShowsTheTimeInTheNamedZone()
    {
        // The offset is zero and the zone is known; UTC midnight shows as 09:00, so the named zone
        // decides the result.
        var cut = RenderIn("Asia/Tokyo", 0, NewYearUtc);

        cut.WaitForAssertion(() => Assert.Equal("2026-01-01 09:00", cut.Markup));
    }

    [Fact]
    public void UnknownZone_FallsBackToTheOffset()
    {
        // With an unknown zone name, the expected 02:00 is UTC midnight minus the offset of -120
        // minutes.
        var cut = RenderIn("Nowhere/Atlantis", -120, NewYearUtc);

        cut.WaitForAssertion(() => Assert.Equal("2026-01-01 02:00", cut.Markup));
    }

    [Fact]
    public void NullValue_RendersNothing()
    {
        var cut = RenderIn("Asia/Tokyo", -540, null);

        cut.WaitForAssertion(() => Assert.Empty(cut.Markup));
    }
}
