// Stand-in for Majorsoft.Blazor.Components.Loading.ButtonTypes, which NuGet here does not serve.
namespace Majorsoft.Blazor.Components.Loading
{
    public enum ButtonTypes
    {
        Button,
        Submit
    }
}
