/*
 * Design-time designer for TabControl that derives from ContainerControlDesigner and passes click
 * handling and existing-component initialization straight to the base class without adding
 * behavior.
 */
using System.Collections.Generic;
using System.Web.UI.Design;
using System.Web.UI;
using System.ComponentModel.Design;
using System.Collections;

namespace jQuery.WebControls.UI.TabControl
{
    /// <summary>
    /// clase que controla el diseño del control
    /// </summary>
    class TabControlDesigner : ContainerControlDesigner
    {
        public TabControlDesigner()
        {
        }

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
