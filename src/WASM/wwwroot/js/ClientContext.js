// Browser functions that ClientContext (IClientContext) calls to read the browser's time zone.
// A host page includes this script from _content/com.seltenex.UI.WASM/js/ClientContext.js.

// Minutes behind UTC, e.g. -120 at UTC+2.
window.getTimezoneOffsetMinutes = () => new Date().getTimezoneOffset();

// The IANA zone name, e.g. "Europe/Berlin".
window.getTimezoneName = () => Intl.DateTimeFormat().resolvedOptions().timeZone;
