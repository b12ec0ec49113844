/*
 * Passes SKU metadata lookups straight to the injected cache, so repeated requests for one id
 * reuse the stored fetch.
 */
using com.seltenex.UI.SKU.DTOs;
using com.seltenex.UI.SKU.Interfaces;

namespace com.seltenex.UI.SKU.Services
{
    internal class MetaDataService
    {
        IMetadataCacheService _cache;
        public MetaDataService(IMetadataCacheService cache) { _cache = cache; }
        internal async Task<SKUMetaDataDTO> GetMetaDataAsync(long skuId, IMetadataFetcher fetcher)
        {
            return await _cache.GetMetaDataAsync(skuId, fetcher);
        }
    }
}
