/*
 * Checks the DecimalInput component under bUnit. It covers how the value is formatted for each
 * group separator and which arguments go to the input-mask script. It also covers how typed text
 * is parsed, clamped and reported, and how blur rewrites the shown text. Every test renders
 * through the JS module set up in the constructor, so no test fails on an unplanned interop call.
 */
using Bunit;
using com.seltenex.UI.WASM.Components;

namespace com.seltenex.UI.Tests;

public class DecimalInputTests : BunitContext
{
    private readonly BunitJSModuleInterop _module;

    public DecimalInputTests()
    {
        // Registers the library's InputmaskInterop module so the component's import resolves, and
        // answers setInputMask as a void call whatever its arguments.
        _module = JSInterop.SetupModule("http://localhost/_content/com.seltenex.UI.WASM/js/InputmaskInterop.js");
        _module.SetupVoid("setInputMask", _ => true).SetVoidResult();
    }

    /// <summary>
    /// Min and Max default to zero here, and the clamp cases show that zero means no bound: typed
    /// 500 comes back as 500.
    /// </summary>
    private IRenderedComponent<DecimalInput> RenderInput(string separator, Action<decimal>? changed = null,
        decimal min = 0, decimal max = 0) =>
        Render<DecimalInput>(ps => ps
            .Add(p => p.Value, 1234.5m)
            .Add(p => p.Digits, 2)
            .Add(p => p.GroupSeparator, separator)
            .Add(p => p.Min, min)
            .Add(p => p.Max, max)
            .Add(p => p.ValueChanged, v => changed?.Invoke(v)));

    /// <summary>
    /// The decimal mark is always the other of the two symbols, so 1234.5 with two digits reads
    /// 1,234.50 or 1.234,50.
    /// </summary>
    [Theory]
    [InlineData(",", "1,234.50")]
    [InlineData(".", "1.234,50")]
    public void ShowsTheValueFormatted_AndMasksTheInput(string separator, string expected)
    {
        var cut = RenderInput(separator);

        Assert.Equal(expected, cut.Find("input").GetAttribute("value"));
        var call = _module.VerifyInvoke("setInputMask");
        Assert.Equal(separator, call.Arguments[1]);
        Assert.Equal(2, call.Arguments[2]);
    }

    [Fact]
    public void Typing_ReportsTheParsedValue()
    {
        // Both values start at -1, which no case expects, so a callback that never fires shows up
        // as a failed assertion.
        decimal changed = -1, input = -1;
        var cut = Render<DecimalInput>(ps => ps
            .Add(p => p.GroupSeparator, ".")
            .Add(p => p.ValueChanged, v => changed = v)
            .Add(p => p.OnInputChanged, v => input = v));

        cut.Find("input").Input("2.000,5");

        Assert.Equal(2000.5m, changed);
        Assert.Equal(2000.5m, input);
    }

    /// <summary>
    /// Traces: 500 over a Max of 100 gives 100, 5 under a Min of 10 gives 10, and text that can't
    /// be parsed gives 0.
    /// </summary>
    [Theory]
    [InlineData("500", 10, 100, 100)]
    [InlineData("5", 10, 100, 10)]
    [InlineData("500", 0, 0, 500)]
    [InlineData("abc", 0, 0, 0)]
    public void Typing_ClampsToMinAndMax(string text, decimal min, decimal max, decimal expected)
    {
        decimal changed = -1;
        var cut = RenderInput(",", v => changed = v, min, max);

        cut.Find("input").Input(text);

        Assert.Equal(expected, changed);
    }

    [Fact]
    public void Blur_ReformatsTheTypedText()
    {
        decimal changed = -1;
        var cut = RenderInput(",", v => changed = v);
        var input = cut.Find("input");

        input.Focus();
        input.Input("777");
        input.Blur();

        Assert.Equal(777m, changed);
        Assert.Equal("777.00", cut.Find("input").GetAttribute("value"));

        // After blur, a new Value parameter replaces the shown text again.
        cut.Render(ps => ps.Add(p => p.Value, 1234.5m));

        Assert.Equal("1,234.50", cut.Find("input").GetAttribute("value"));
    }

    [Fact]
    public void OtherGroupSeparator_Throws()
    {
        Assert.Throws<ArgumentException>(() => RenderInput("x"));
    }
}
