using com.seltenex.SKU.Common.DTOs;
using com.seltenex.UI.WASM.DTOs;
using com.seltenex.UI.WASM.Interfaces;

namespace Example;

/// <summary>
/// The caller's part of the SKU components: reads a SKU's metadata (Skus:{id}:Meta) and unit-of-measure
/// rules (Skus:{id}:Rules) from configuration at each fetch, so edits to appsettings.json show after
/// the caches are cleared.
/// </summary>
public class ConfigurationSkuFetcher(IConfiguration conf) : IMetadataFetcher, IUOMFetcher
{
    public Task<SKUMetaDataDTO?> FetchMetaDataAsync(long skuid) =>
        Task.FromResult(conf.GetSection($"Skus:{skuid}:Meta").Get<SKUMetaDataDTO>());

    public Task<List<UOMConvertDTO>> FetchAsync(long skuid) =>
        Task.FromResult(conf.GetSection($"Skus:{skuid}:Rules").Get<List<UOMConvertDTO>>() ?? new());
}
