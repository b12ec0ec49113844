// Stand-in for the maker's com.seltenex.SKU.Common package, which no registry serves: called members only.
namespace com.seltenex.SKU.Common.DTOs
{
    /// <summary>
    /// Body of an SKU event message.
    /// </summary>
    public class SKUPayload
    {
        public long PrimaryId { get; set; }
    }
}
