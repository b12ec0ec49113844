/*
 * Contract for a per-SKU metadata cache that loads through the caller's fetcher on a miss and
 * supports single-entry eviction and bulk preload.
 */
using com.seltenex.UI.SKU.DTOs;

namespace com.seltenex.UI.SKU.Interfaces
{
    public interface IMetadataCacheService
    {
        Task<SKUMetaDataDTO?> GetMetaDataAsync(long skuId, IMetadataFetcher fetcher);
        void Invalidate(long skuId);
        Task PreloadAsync(IEnumerable<long> skuIds, IMetadataFetcher fetcher);
    }
}
