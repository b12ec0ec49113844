/*
 * Reads the AppMetadata configuration section into theme, logo and language settings, and turns
 * the logo file name into a path under the UI package's static logo folder.
 */
using Microsoft.Extensions.Configuration;

namespace com.seltenex.UI.WASM.Extensions
{
    public class DomainContext
    {
        public string Theme { get; set; } = "";
        public string Logo { get; set; } = "lorlelix-logo.png";
        public string Language { get; set; } = "en";
    }
    public static class DomainExtension
    {
        public static DomainContext GetDomainData(this IConfiguration _conf)
        {
            // A missing section yields a new DomainContext with its defaults, so the result is
            // never null.
            var domain= _conf.GetSection("AppMetadata").Get<DomainContext>()??new DomainContext();
            var prefix = "_content/com.seltenex.UI.WASM/img/Logo";
            // A file name "a.png" becomes "_content/com.seltenex.UI.WASM/img/Logo/a.png"; an empty
            // value falls back to the default logo in that folder.
            if (!string.IsNullOrEmpty(domain.Logo)){
                domain.Logo = prefix + "/" + domain.Logo;
            }
            else
            {
                domain.Logo = prefix + "/lorlelix-logo.png";
            }
            return domain;
        }
    }
}
