/*
 * Renders only a fixed h3 heading reading "SKUImage". It takes no parameters and loads no data.
 */
using Microsoft.AspNetCore.Components;

namespace com.seltenex.UI.WASM.Components;

public class SKUImage : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.AddMarkupContent(0, "<h3>SKUImage</h3>");
    }
}
