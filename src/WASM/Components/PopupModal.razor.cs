/*
 * Renders its child content inside Bootstrap modal markup only while IsShow is true. When IsShow
 * is false nothing is emitted, so hiding removes the child content from the page instead of just
 * concealing it. The "show" and "d-block" classes display the dialog without any script, and the
 * inline style shades the page behind it.
 */
using Microsoft.AspNetCore.Components;

namespace com.seltenex.UI.WASM.Components;

public class PopupModal : ComponentBase
{
    [Parameter] public bool IsShow { get; set; } = false;
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        if (IsShow)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "modal fade show d-block");
            // With tabindex -1 the dialog container can take focus from script but stays out of
            // the tab order.
            __builder.AddAttribute(2, "tabindex", "-1");
            __builder.AddAttribute(3, "style",
                "background-color: rgba(0,0,0,0.5);");
            __builder.AddAttribute(4, "role", "dialog");

            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "modal-dialog");
            __builder.AddAttribute(7, "role", "document");

            __builder.OpenElement(8, "div");
            __builder.AddAttribute(9, "class", "modal-content");

            __builder.AddContent(10, ChildContent);

            __builder.CloseElement(); // modal-content
            __builder.CloseElement(); // modal-dialog
            __builder.CloseElement(); // modal fade
        }
    }
}
