using System;
using System.Web.UI;

namespace JobApplication.UI
{
    // *********************************************************************
    //  BaseApplicationUserControl
    //
    //  The base class of the site's user controls (header, footer, menu
    //  items): it reads the site's texts for them.
    //
    // **********************************************************************

    public class BaseApplicationUserControl : System.Web.UI.UserControl
    {
        // Reads a text of the site's global resource file (App_GlobalResources/<appName>.resx).
        public string GetResourceValue(string key, string appName)
        {
            return BaseApplicationPage.GetResourceText(key, appName);
        }
    }
}
