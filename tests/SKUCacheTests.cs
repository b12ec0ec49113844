/*
 * Exercises the metadata and UOM-rule caches registered by AddSKUCacheService, along with the SKU
 * listener that evicts entries from them, and counts fetches through TestFetcher. xUnit builds a
 * new instance for each test, so each test starts with its own provider and empty caches. Most
 * tests fetch, reset the count, act, then fetch again; a count of zero means the entries stayed
 * cached.
 */
using com.seltenex.RabbitMQ.Common.Interfaces;
using com.seltenex.SKU.Common.DTOs;
using com.seltenex.UI.WASM;
using com.seltenex.UI.WASM.DTOs;
using com.seltenex.UI.WASM.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace com.seltenex.UI.Tests;

public class SKUCacheTests
{
    private readonly IServiceProvider _services;
    private readonly TestFetcher _fetcher = new();

    public SKUCacheTests()
    {
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddSKUCacheService();
        _services = services.BuildServiceProvider();
    }

    private IUOMRuleCacheService Rules => _services.GetRequiredService<IUOMRuleCacheService>();
    private IMetadataCacheService Meta => _services.GetRequiredService<IMetadataCacheService>();

    /// <summary>
    /// Each uncached id costs two fetches, one for rules and one for metadata, and the counts
    /// asserted below rest on this.
    /// </summary>
    private async Task FetchBoth(params long[] ids)
    {
        foreach (var id in ids)
        {
            await Rules.GetRulesAsync(id, _fetcher);
            await Meta.GetMetaDataAsync(id, _fetcher);
        }
    }

    [Fact]
    public async Task UpdatedEvent_InvalidatesBothCachesForThatIdOnly()
    {
        // Ids 7 and 8 give four fetches; the count is then reset so only the fetches made after
        // the event are counted.
        await FetchBoth(7, 8);
        _fetcher.Calls = 0;

        Assert.True(await _services.GetRequiredService<IRMQListener>()
            .OnMessageReceived("lorlelix.sku.sku.updated", "{\"PrimaryId\":7}"));

        // Only id 7 was evicted, so fetching it again costs two fetches and fetching 8 costs none.
        await FetchBoth(7);
        Assert.Equal(2, _fetcher.Calls);
        await FetchBoth(8);
        Assert.Equal(2, _fetcher.Calls);
    }

    /// <summary>
    /// A created event, and an updated event whose body isn't JSON, both return true yet evict
    /// nothing.
    /// </summary>
    [Theory]
    [InlineData("lorlelix.sku.sku.created", "{\"PrimaryId\":7}")]
    [InlineData("lorlelix.sku.sku.updated", "{not json")]
    public async Task OtherEventOrMalformedPayload_ReturnsTrueAndKeepsCaches(string eventName, string payload)
    {
        await FetchBoth(7);
        _fetcher.Calls = 0;

        Assert.True(await _services.GetRequiredService<IRMQListener>().OnMessageReceived(eventName, payload));

        await FetchBoth(7);
        Assert.Equal(0, _fetcher.Calls);
    }

    [Fact]
    public async Task ConcurrentCallers_ShareOneFetch()
    {
        var meta = new TaskCompletionSource<SKUMetaDataDTO?>();
        var rules = new TaskCompletionSource<List<UOMConvertDTO>>();
        _fetcher.Meta = _ => meta.Task;
        _fetcher.Rules = _ => rules.Task;

        // Both pairs of calls start while the sources are still unset, so a second fetch can only
        // be avoided by sharing the pending one.
        var metaCalls = new[] { Meta.GetMetaDataAsync(1, _fetcher), Meta.GetMetaDataAsync(1, _fetcher) };
        var ruleCalls = new[] { Rules.GetRulesAsync(1, _fetcher), Rules.GetRulesAsync(1, _fetcher) };
        meta.SetResult(new SKUMetaDataDTO { SKUCode = "A" });
        rules.SetResult(TestFetcher.Rule(("Each", 1)));

        // One metadata fetch and one rules fetch: two in all, not four.
        Assert.Equal(2, _fetcher.Calls);
        var metas = await Task.WhenAll(metaCalls);
        Assert.Same(metas[0], metas[1]);
        var ruleLists = await Task.WhenAll(ruleCalls);
        Assert.Same(ruleLists[0], ruleLists[1]);
    }

    [Fact]
    public async Task FailedFetch_IsEvictedAndTheNextCallFetchesAgain()
    {
        // A separate fetcher, so its failures are not counted in _fetcher.Calls.
        var failing = new TestFetcher
        {
            Meta = _ => Task.FromException<SKUMetaDataDTO?>(new HttpRequestException()),
            Rules = _ => Task.FromException<List<UOMConvertDTO>>(new HttpRequestException())
        };
        await Assert.ThrowsAsync<HttpRequestException>(() => Meta.GetMetaDataAsync(1, failing));
        await Assert.ThrowsAsync<HttpRequestException>(() => Rules.GetRulesAsync(1, failing));

        // Two fetches show that both failed entries were dropped instead of being kept as faulted.
        await FetchBoth(1);
        Assert.Equal(2, _fetcher.Calls);
    }

    [Fact]
    public async Task NullMetadata_StaysCached()
    {
        // A null result is cached like any other, so the second call doesn't fetch.
        _fetcher.Meta = _ => Task.FromResult<SKUMetaDataDTO?>(null);

        Assert.Null(await Meta.GetMetaDataAsync(1, _fetcher));
        Assert.Null(await Meta.GetMetaDataAsync(1, _fetcher));
        Assert.Equal(1, _fetcher.Calls);
    }

    [Fact]
    public async Task Rules_ComeBackLargestQtyBaseFirst()
    {
        // The rules are given out of order as 1, 144 and 12 and come back as 144, 12 and 1.
        _fetcher.Rules = _ => Task.FromResult(TestFetcher.Rule(("Each", 1), ("Carton", 144), ("Box", 12)));

        var rules = await Rules.GetRulesAsync(1, _fetcher);

        Assert.Equal(new[] { "Carton", "Box", "Each" }, rules.Select(r => r.UOM.UOMName));
    }

    [Fact]
    public async Task Preload_FillsTheCacheForEachId()
    {
        // Two ids across two caches give four fetches, and the later reads add none.
        await Meta.PreloadAsync(new long[] { 1, 2 }, _fetcher);
        await Rules.PreloadAsync(new long[] { 1, 2 }, _fetcher);
        Assert.Equal(4, _fetcher.Calls);

        await FetchBoth(1, 2);
        Assert.Equal(4, _fetcher.Calls);
    }
}
