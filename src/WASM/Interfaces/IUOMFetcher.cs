/*
 * Loads the unit-of-measure conversion rules defined for one SKU id.
 */
using com.seltenex.SKU.Common.DTOs;

namespace com.seltenex.UI.WASM.Interfaces
{
    public interface IUOMFetcher
    {
        Task<List<UOMConvertDTO>> FetchAsync(long skuid);
    }
}
