using System.Web.UI;

namespace FT
{
    /// <summary>
    /// Base of the site's pages.
    /// </summary>
    public class BasePage : Page
    {
    }
}
