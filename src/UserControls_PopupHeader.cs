using System.Web.UI;

/// <summary>
/// Heads a page with its title.
/// </summary>
public class UserControls_PopupHeader : UserControl
{
    public string Title { get; set; }
}
