/*
 * Loads one SKU's list of unit conversion rules by id.
 */
using com.seltenex.SKU.Common.DTOs;

namespace com.seltenex.UI.SKU.Interfaces
{
    public interface IUOMFetcher
    {
    
        Task<List<UOMConvertDTO>> FetchAsync(long skuid);
    }
}
