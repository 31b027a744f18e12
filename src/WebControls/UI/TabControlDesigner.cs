/*
 * Design-time designer attached to TabControl through its Designer attribute; both overrides only
 * call the ContainerControlDesigner base members, so it behaves as that designer does.
 */
using System.Collections;
using System.Web.UI;
using System.Web.UI.Design;
using System.Security.Permissions;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;

namespace jQuery.WebControls.UI
{
    class TabControlDesigner : ContainerControlDesigner
    {
        protected override void OnClick(DesignerRegionMouseEventArgs e)
        {
            base.OnClick(e);
        }

        public override void InitializeExistingComponent(IDictionary defaultValues)
        {
            base.InitializeExistingComponent(defaultValues);
        }
    }
}
