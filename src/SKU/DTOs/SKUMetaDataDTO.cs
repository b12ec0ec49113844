/*
 * Holds optional text fields that describe one SKU, such as its code, item name, serial number,
 * category and base unit label.
 */
namespace com.seltenex.UI.SKU.DTOs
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
