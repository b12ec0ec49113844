// Stand-in for the maker's com.seltenex.Localizer package, which no registry serves: called members only.
using System.Globalization;
using Microsoft.Extensions.Configuration;

namespace com.seltenex.Localizer.Services
{
    public interface ILocalizer
    {
        string Translate(string key, params object[] args);
    }

    /// <summary>
    /// Takes its texts from the "Localizer" configuration section (key to format string); an absent
    /// key gives the key itself.
    /// </summary>
    public class ConfigurationLocalizer : ILocalizer
    {
        private readonly IConfiguration _texts;

        public ConfigurationLocalizer(IConfiguration conf) => _texts = conf.GetSection("Localizer");

        public string Translate(string key, params object[] args) =>
            string.Format(CultureInfo.CurrentCulture, _texts[key] ?? key, args);
    }
}
