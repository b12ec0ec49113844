/*
 * Caches each SKU's rule fetch as a shared task, so concurrent readers of one id await a single
 * fetch, and the rules come back sorted by QtyBase descending.
 */
using System.Collections.Concurrent;
using com.seltenex.SKU.Common.DTOs;
using com.seltenex.UI.WASM.Interfaces;

namespace com.seltenex.UI.WASM.Services
{
    internal class UOMRuleCacheService : IUOMRuleCacheService
    {
        private readonly ConcurrentDictionary<long, Task<List<UOMConvertDTO>>> _cache = new();

        public async Task<List<UOMConvertDTO>> GetRulesAsync(long skuId, IUOMFetcher fetcher)
        {
            var task = _cache.GetOrAdd(skuId, _ => FetchAndSortAsync(skuId, fetcher));
            try
            {
                return await task;
            }
            catch
            {
                // A failed fetch is evicted so a later call retries instead of rethrowing the
                // stored fault.
                _cache.TryRemove(skuId, out _);
                throw;
            }
        }

        private static async Task<List<UOMConvertDTO>> FetchAndSortAsync(long skuId, IUOMFetcher fetcher)
        {
            return (await fetcher.FetchAsync(skuId)).OrderByDescending(r => r.QtyBase).ToList();
        }
        public void Invalidate(long skuId) =>
            _cache.TryRemove(skuId, out _);

        public async Task PreloadAsync(IEnumerable<long> skuIds, IUOMFetcher fetcher)
        {
            // Fails if any fetch fails, and each failed id is evicted first.
            await Task.WhenAll(skuIds.Select(id => GetRulesAsync(id, fetcher)));
        }
    }
}
