/*
 * The entry point the SKU components inject. It passes every request to the shared
 * IMetadataCacheService, so lookups are cached and shared per SKU id.
 */
using com.seltenex.UI.WASM.DTOs;
using com.seltenex.UI.WASM.Interfaces;

namespace com.seltenex.UI.WASM.Services;

internal class MetaDataService
{
    private readonly IMetadataCacheService _cache;

    public MetaDataService(IMetadataCacheService cache) =>
        _cache = cache;


    internal async Task<SKUMetaDataDTO?> GetMetaDataAsync(long skuId, IMetadataFetcher fetcher) =>
        await _cache.GetMetaDataAsync(skuId, fetcher);
}
