// Script module of DecimalInput: applies the Inputmask library's numeric mask to its input.
// The library's UMD build sets self.Inputmask when it is imported.
import "../lib/inputmask.min.js";

export function setInputMask(element, groupSeparator, digits) {
    Inputmask("numeric", {
        groupSeparator: groupSeparator,
        radixPoint: groupSeparator === "." ? "," : ".",
        digits: digits
    }).mask(element);
}
