// Stand-in for the Syncfusion.Maui.Inputs namespace: the app imports it but uses none of its types,
// so this empty marker only makes the namespace exist.
namespace Syncfusion.Maui.Inputs;

static class InputsNamespace
{
}
