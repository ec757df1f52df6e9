// Stand-in for Syncfusion's button base class: a plain MAUI Button, so its Text, Padding and Command
// properties are the Button's own and the host prints and taps it as a button.
namespace Syncfusion.Maui.Core;

public class ButtonBase : Button
{
}
