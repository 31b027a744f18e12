// A control of the site's own code, declared with no namespace as shared site code often is.
public class SiteNote : System.Web.UI.WebControls.Label { }
