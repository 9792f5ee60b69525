using System.Web;

namespace ASP
{
    /// <summary>
    /// The site's application class, named by the controls' ApplicationInstance properties.
    /// </summary>
    public class global_asax : HttpApplication
    {
    }
}
