/*
 * Renders the SKU display components with a TestFetcher and checks the text and image they show
 * once metadata or UOM rules arrive. The localizer reads the in-memory configuration. The
 * components load asynchronously, so most assertions wait for the loaded markup.
 */
using Bunit;
using com.seltenex.Localizer.Services;
using com.seltenex.UI.WASM;
using com.seltenex.UI.WASM.Components.SKU;
using com.seltenex.UI.WASM.DTOs;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace com.seltenex.UI.Tests;

public class SKUComponentTests : BunitContext
{
    private readonly TestFetcher _fetcher = new();

    public SKUComponentTests()
    {
        // ConfigurationLocalizer reads the Localizer section, so translating "uncategorized" gives
        // "(no category)".
        Services.AddSingleton<IConfiguration>(new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?> { ["Localizer:uncategorized"] = "(no category)" })
            .Build());
        Services.AddSingleton<ILocalizer, ConfigurationLocalizer>();
        Services.AddSKUCacheService();
    }

    /// <summary>
    /// Builds metadata from the requested id, so id 7 yields code S7, image img7 and serial SN7.
    /// </summary>
    private void Serve(string? category) =>
        _fetcher.Meta = id => Task.FromResult<SKUMetaDataDTO?>(new()
        {
            SKUCode = "S" + id, ItemName = "Drill", CategoryName = category, ImgId = "img" + id, SerialNumber = "SN" + id
        });

    [Theory]
    [InlineData("Tools", "Tools")]
    [InlineData(null, "(no category)")]
    public void SKUColumnBlock_ShowsTheSKU(string? category, string shownCategory)
    {
        Serve(category);

        var cut = Render<SKUColumnBlock>(ps => ps
            .Add(p => p.SKUId, 7)
            .Add(p => p.ImageServerBaseURL, "http://images/")
            .Add(p => p.Fetcher, _fetcher));

        cut.WaitForAssertion(() => Assert.Equal("S7", cut.Find("h5").TextContent));
        var texts = cut.FindAll("p").Select(p => p.TextContent);
        // A null category shows the localized text in its place.
        Assert.Equal(new[] { "Drill", shownCategory }, texts);
        Assert.Equal("http://images/img7", cut.Find("img").GetAttribute("src"));
    }

    [Fact]
    public void SKUImage_ShowsTheLoadedImage()
    {
        Serve("Tools");
        var cut = Render<SKUImage>(ps => ps
            .Add(p => p.SKUId, 7)
            .Add(p => p.ImageServerBaseURL, "http://images")
            .Add(p => p.Fetcher, _fetcher));

        // The base URL here has no trailing slash, yet the expected src still has a slash between
        // the base and the image id.
        cut.WaitForAssertion(() => Assert.Equal("http://images/img7", cut.Find("img").GetAttribute("src")));
    }

    [Fact]
    public void SKULabel_ShowsContentFuncText()
    {
        Serve("Tools");

        var cut = Render<SKULabel>(ps => ps
            .Add(p => p.SKUId, 7)
            .Add(p => p.ContentFunc, m => "Serial " + m.SerialNumber)
            .Add(p => p.Fetcher, _fetcher));

        cut.WaitForAssertion(() => Assert.Equal("Serial SN7", cut.Find("span").TextContent));
    }

    [Fact]
    public void SKUUOMLabel_SplitsTheQuantityLargestUnitFirst()
    {
        _fetcher.Rules = _ => Task.FromResult(TestFetcher.Rule(("Each", 1), ("Box", 12)));

        var cut = Render<SKUUOMLabel>(ps => ps.Add(p => p.SKUId, 7).Add(p => p.Qty, 27m).Add(p => p.Fetcher, _fetcher));

        // 27 split over Box of 12 and Each of 1: 27 / 12 gives 2 Box, and the remaining 3 go to
        // Each.
        cut.WaitForAssertion(() => Assert.Equal("2 Box 3 Each", cut.Find("span").TextContent));
    }

    [Fact]
    public void SKUUOMLabel_ZeroQuantityShowsNothingAndFetchesNothing()
    {
        var cut = Render<SKUUOMLabel>(ps => ps.Add(p => p.SKUId, 7).Add(p => p.Qty, 0m).Add(p => p.Fetcher, _fetcher));

        Assert.Empty(cut.Find("span").TextContent);
        // A zero quantity renders at once with no fetch, so no wait is needed.
        Assert.Equal(0, _fetcher.Calls);
    }
}
