using System.Web.UI.WebControls;

namespace FTWebControl
{
    /// <summary>
    /// The site's button.
    /// </summary>
    public class FTWebButton : Button
    {
    }
}
