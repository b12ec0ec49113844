// In-memory cache for UOM conversion rules, keyed by SKU id.
using System.Collections.Concurrent;
using com.seltenex.SKU.Common.DTOs;
using com.seltenex.UI.SKU.Interfaces;

namespace com.seltenex.UI.SKU.Services
{
    /// <summary>
    /// Per-SKU cache of UOM conversion rules, shared by every caller that uses this instance.
    /// </summary>
    internal class UOMRuleCacheService : IUOMRuleCacheService
    {
        // ConcurrentDictionary is safe for concurrent reads/writes across async components.
        // Key   = SKUId
        // Value = Task<List<UOMConvertDTO>> — storing the Task (not the result) means
        //         two simultaneous callers share one in-flight request rather than
        //         firing two identical server calls.
        private readonly ConcurrentDictionary<long, Task<List<UOMConvertDTO>>> _cache = new();

        public async Task<List<UOMConvertDTO>> GetRulesAsync(long skuId, IUOMFetcher fetcher)
        {
            // The factory can run more than once under a race, but only one task is stored and
            // returned to all callers.
            var task = _cache.GetOrAdd(skuId, _ => FetchAndSortAsync(skuId, fetcher));

            // If the task throws, evict it from cache so the next caller retries.
            try { return await task; }
            catch
            {
                // Only this SKU's entry is removed; a later GetOrAdd starts a fresh fetch.
                _cache.TryRemove(skuId, out  _);
                throw;
            }
        }

        /// <summary>
        /// Sorting once here means every cached list is ordered by QtyBase, largest first.
        /// </summary>
        private static async Task<List<UOMConvertDTO>> FetchAndSortAsync(long skuId, IUOMFetcher fetcher)
        {
            var rules = await fetcher.FetchAsync(skuId);
            return rules.OrderByDescending(r => r.QtyBase).ToList();
        }

        /// <summary>
        /// Call this after a UOM conversion rule is saved/deleted to ensure
        /// the next calculation picks up fresh data.
        /// </summary>
        public void Invalidate(long skuId) => _cache.TryRemove(skuId, out _);

        /// <summary>
        /// Pre-warms the cache for multiple SKUs in parallel.
        /// </summary>
        public async Task PreloadAsync(IEnumerable<long> skuIds, IUOMFetcher fetcher)
            => await Task.WhenAll(skuIds.Select(id => GetRulesAsync(id, fetcher)));
    }
}
