/*
 * Contract for a per-SKU cache of conversion rules that loads through the supplied fetcher on a
 * miss and supports eviction and bulk preload.
 */
using com.seltenex.SKU.Common.DTOs;

namespace com.seltenex.UI.SKU.Interfaces
{
    public interface IUOMRuleCacheService
    {
        Task<List<UOMConvertDTO>> GetRulesAsync(long skuId, IUOMFetcher fetcher);
        void Invalidate(long skuId);
        Task PreloadAsync(IEnumerable<long> skuIds, IUOMFetcher fetcher);
    }
}
