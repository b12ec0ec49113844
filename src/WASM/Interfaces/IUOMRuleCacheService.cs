/*
 * Declares a per-SKU cache of unit conversion rules that loads through a supplied fetcher, with
 * invalidation and preload.
 */
using com.seltenex.SKU.Common.DTOs;

namespace com.seltenex.UI.WASM.Interfaces
{
    public interface IUOMRuleCacheService
    {
        Task<List<UOMConvertDTO>> GetRulesAsync(long skuId, IUOMFetcher fetcher);
        void Invalidate(long skuId);
        Task PreloadAsync(IEnumerable<long> skuIds, IUOMFetcher fetcher);
    }
}
