/*
 * Implements both fetcher interfaces for tests: each fetch bumps a shared counter and then answers
 * through a replaceable delegate. Tests can therefore count fetches and control results, pending
 * tasks and failures.
 */
using com.seltenex.SKU.Common.DTOs;
using com.seltenex.UI.WASM.DTOs;
using com.seltenex.UI.WASM.Interfaces;

namespace com.seltenex.UI.Tests;

/// <summary>
/// The caller's part: answers through the given functions and counts its fetches.
/// </summary>
internal class TestFetcher : IMetadataFetcher, IUOMFetcher
{
    public int Calls;
    public Func<long, Task<SKUMetaDataDTO?>> Meta = id => Task.FromResult<SKUMetaDataDTO?>(new() { SKUCode = "S" + id });
    public Func<long, Task<List<UOMConvertDTO>>> Rules = _ => Task.FromResult(Rule(("Box", 12), ("Each", 1)));

    public Task<SKUMetaDataDTO?> FetchMetaDataAsync(long skuid)
    {
        // Interlocked keeps the count right when fetches come from concurrent callers.
        Interlocked.Increment(ref Calls);
        return Meta(skuid);
    }

    public Task<List<UOMConvertDTO>> FetchAsync(long skuid)
    {
        Interlocked.Increment(ref Calls);
        return Rules(skuid);
    }

    /// <summary>
    /// Builds the rules in the order given; nothing is sorted here.
    /// </summary>
    public static List<UOMConvertDTO> Rule(params (string Name, decimal Qty)[] rules) =>
        rules.Select(r => new UOMConvertDTO { QtyBase = r.Qty, UOM = new() { UOMName = r.Name } }).ToList();
}
