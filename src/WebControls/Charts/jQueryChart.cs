/*
 * Declares the option lists for charts: the chart kinds a chart can be drawn as, with related
 * kinds grouped by a shared name prefix such as LN_ or CL_, and the available themes.
 */
using System.Web.UI;

namespace jQuery.WebControls.Charts
{
    public enum ChartTypes
    {
        LN_BasicLine,
        LN_LineWithLabels,
        TimeSeriesZoomable,
        ScatterPlot,
        AR_BasicArea,
        AR_StackedArea,
        AR_PercentageArea,
        BA_BasicBar,
        BA_StackedBar,
        CL_BasicColumn,
        CL_StackedColumn,
        CL_StackedPercentageColumn,
        CL_StackedWithRotatedLabels,
        Pie,
        Donut,
        PieWithLegend
    }

    public enum Themes
    {
        None,
        DarkBlue,
        DarkGreen,
        Gray,
        Grid
    }
}
