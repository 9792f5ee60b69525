// Stand-in for AjaxControlToolkit's UpdatePanelAnimationExtender (not served by any registry here).
// It only lets the markup that registers it load: it keeps its target and renders nothing, so the
// update panels it points at refresh without the fade animation.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class UpdatePanelAnimationExtender : Control
    {
        public string TargetControlID { get; set; }
    }
}
