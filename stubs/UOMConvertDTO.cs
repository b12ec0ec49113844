// Stand-in for the maker's com.seltenex.SKU.Common package, which no registry serves: called members only.
namespace com.seltenex.SKU.Common.DTOs
{
    /// <summary>
    /// One conversion rule: QtyBase base units make one UOM.
    /// </summary>
    public class UOMConvertDTO
    {
        public decimal QtyBase { get; set; }
        public UOMDTO UOM { get; set; } = new();
    }

    public class UOMDTO
    {
        public string UOMName { get; set; } = "";
    }
}
