/*
 * Declares an id-keyed SKU metadata cache that loads through a caller-supplied fetcher, with
 * invalidation and preload.
 */
using com.seltenex.UI.WASM.DTOs;

namespace com.seltenex.UI.WASM.Interfaces
{
    public interface IMetadataCacheService
    {
        Task<SKUMetaDataDTO> GetMetaDataAsync(long skuId, IMetadataFetcher fetcher);
        void Invalidate(long skuId);
        Task PreloadAsync(IEnumerable<long> skuIds, IMetadataFetcher fetcher);
    }
}
