/*
 * Carries display metadata for one SKU: its code, item name, serial number, image id, category and
 * base unit label.
 */
namespace com.seltenex.UI.WASM.DTOs
{
    public class SKUMetaDataDTO
    {
        public string? SKUCode { get; set; }
        public string? ItemName { get; set; }
        public string? SerialNumber { get; set; }
        public string? ImgId { get; set; }
        public string? CategoryName { get; set; }
        public string? BaseUOMLabel { get; set; }
    }
}
