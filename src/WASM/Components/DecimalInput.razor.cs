/*
 * Edits a decimal in a text input whose mask comes from a JavaScript module imported after the
 * first render. Each keystroke goes through the DisplayValue setter, which parses the text in a
 * culture chosen by GroupSeparator, clamps it to Min/Max and raises ValueChanged and
 * OnInputChanged. Leaving the field parses again, reformats the text with N{Digits} and raises
 * ValueChanged only. While the input has focus, incoming Value parameters leave the text alone, so
 * re-renders cannot reformat what the user is typing. _lastValue holds the value last formatted,
 * so OnParametersSet reformats only when the parent sends a different number.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace com.seltenex.UI.WASM.Components;

public class DecimalInput : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// Backing text for the input. OnParametersSet, OnAfterRenderAsync and OnBlur write this field
    /// directly, so their writes raise no callbacks.
    /// </summary>
    private string _displayValue = string.Empty;
    private ElementReference _inputRef;
    private IJSObjectReference? _jsModule;

    public decimal _lastValue = 0;
    private bool _isFocused = false;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "input");
        __builder.AddAttribute(1, "class", "form-control");
        __builder.AddAttribute(2, "disabled", Disabled);
        __builder.AddAttribute(3, "value", Microsoft.AspNetCore.Components.BindConverter.FormatValue(DisplayValue));
        // The binder sends every input event through the DisplayValue setter, which is where
        // parsing and the callbacks start.
        __builder.AddAttribute(4, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder(this, __value => DisplayValue = __value, DisplayValue));
        __builder.SetUpdatesAttributeName("value");
        __builder.AddAttribute(5, "onfocus", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, OnFocus));
        __builder.AddAttribute(6, "onblur", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, OnBlur));
        __builder.AddAttribute(7, "style", Style);
        __builder.AddElementReferenceCapture(8, __value => { _inputRef = __value; });
        __builder.CloseElement();
    }

    private string DisplayValue
    {
        get => _displayValue;
        set
        {
            // Identical text is ignored, so setting it again does not parse again or raise the
            // callbacks a second time.
            if (_displayValue != value)
            {
                _displayValue = value;
                // A setter cannot await, so the returned task is discarded.
                _ = OnInputChangedInternalAsync(value);
            }
        }
    }

    private async Task OnInputChangedInternalAsync(string value)
    {
        Value = GetProperValue(value, culture);

        await ValueChanged.InvokeAsync(Value);
        await OnInputChanged.InvokeAsync(Value);
    }

    #region Parameters

    /// <summary>
    /// The culture only supplies separators. '.' as the group separator selects de-DE, with a comma
    /// for decimals, so "1.234,5" parses as 1234.5. Any other value selects en-US, where "1,234.5"
    /// parses the same way.
    /// </summary>
    private CultureInfo culture => new CultureInfo((GroupSeparator == ".") ? "de-DE" : "en-US");
    private string format => $"N{Digits}";

    #endregion

    #region Inject Service

    [Inject] private NavigationManager NavigationManager { get; set; } = null!;

    [Inject] private IJSRuntime JS { get; set; } = null!;

    #endregion

    #region Parameter Component

    [Parameter] public int Digits { get; set; } = 0;
    [Parameter] public decimal Value { get; set; } = 0;
    [Parameter] public decimal Max { get; set; } = 0;
    [Parameter] public decimal Min { get; set; } = 0;
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public EventCallback<decimal> ValueChanged { get; set; }
    [Parameter] public EventCallback<decimal> OnInputChanged { get; set; }
    [Parameter] public string GroupSeparator { get; set; } = ",";
    [Parameter] public string Style { get; set; } = string.Empty;

    #endregion

    protected override void OnParametersSet()
    {
        if (GroupSeparator != "." && GroupSeparator != ",")
            throw new ArgumentException("GroupSeparator must be either '.' or ','", nameof(GroupSeparator));

        // This is skipped while focused, so typed text survives re-renders. After OnBlur sets
        // _lastValue, the parent passing back the same value is skipped as well.
        if (!_isFocused && (Value != _lastValue))
        {
            _lastValue = Value;
            _displayValue = Value.ToString(format, culture);
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // The import runs only on the first render because _inputRef is captured only once the
            // element exists.
            _jsModule = await JS.InvokeAsync<IJSObjectReference>(
                "import",
                $"{NavigationManager.BaseUri}_content/com.seltenex.UI.WASM/js/InputmaskInterop.js");

            await _jsModule.InvokeVoidAsync("setInputMask", _inputRef, GroupSeparator, Digits);
            // Reformats and re-renders once the mask is attached. For example, with Digits 2 and
            // en-US, 1234.5 shows as "1,234.50".
            _displayValue = Value.ToString(format, culture);
            StateHasChanged();
        }
    }

    /// <summary>
    /// Empty or unparseable text gives 0. Clamping applies only when Max &gt;= Min, and the upper
    /// bound only when Max is positive. With both defaults at 0, -5 becomes 0 and there is no upper
    /// limit. With Min 0 and Max 100, "150" gives 100. With Min 10 and Max 0, nothing is clamped.
    /// </summary>
    private decimal GetProperValue(string value, CultureInfo cult)
    {
        if (string.IsNullOrEmpty(value))
            return 0;

        if (decimal.TryParse(value, NumberStyles.Number, cult, out var dec))
        {
            if (Max >= Min)
            {
                if (dec > Max && Max > 0)
                    dec = Max;
                else if (dec < Min)
                    dec = Min;
            }

            return dec;
        }

        return 0;
    }

    private void OnFocus()
    {
        _isFocused = true;
    }

    /// <summary>
    /// Focus is cleared and _lastValue updated before ValueChanged, so when the parent re-renders
    /// with this value, OnParametersSet sees no change.
    /// </summary>
    private async Task OnBlur()
    {
        _isFocused = false;
        Value = GetProperValue(_displayValue, culture);
        _lastValue = Value;
        _displayValue = Value.ToString(format, culture);
        await ValueChanged.InvokeAsync(Value);
    }

    /// <summary>
    /// Releases the imported module only if the first render got far enough to create it.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_jsModule is not null)
            await _jsModule.DisposeAsync();
    }
}
