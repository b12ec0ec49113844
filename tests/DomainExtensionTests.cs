/*
 * Checks that GetDomainData puts the configured logo under the library's logo folder, falls back
 * to a default file when the logo is empty or absent, and defaults the language to "en".
 */
using com.seltenex.UI.WASM.Extensions;
using Microsoft.Extensions.Configuration;

namespace com.seltenex.UI.Tests;

public class DomainExtensionTests
{
    private const string Prefix = "_content/com.seltenex.UI.WASM/img/Logo/";

    [Theory]
    [InlineData("a.png", Prefix + "a.png")]
    [InlineData("", Prefix + "lorlelix-logo.png")]
    [InlineData(null, Prefix + "lorlelix-logo.png")]
    public void GetDomainData_PutsTheLogoUnderTheLibraryFolder(string? logo, string expected)
    {
        var settings = new Dictionary<string, string?>();
        // Theme is set only together with a logo, so the null case also checks that an absent
        // theme reads as empty.
        if (logo is not null)
        {
            settings["AppMetadata:Logo"] = logo;
            settings["AppMetadata:Theme"] = "dark";
        }
        var conf = new ConfigurationBuilder().AddInMemoryCollection(settings).Build();

        var domain = conf.GetDomainData();

        Assert.Equal(expected, domain.Logo);
        Assert.Equal(logo is null ? "" : "dark", domain.Theme);
        Assert.Equal("en", domain.Language);
    }
}
