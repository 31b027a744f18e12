using System;
using System.Web.UI;
using System.Web.UI;

using system = System.Web;
using web_ctrls = System.Web.UI.WebControls;

namespace jQuery.WebControls
{
    /// <summary>Locale areas to use in DateSelector control. It allows to set the delivery date as string</summary>
    public enum LocaleArea
    {
        /// <summary>Universal date format (MM/dd/yyyy)</summary>
        UnitedStates,

        /// <summary>Arab format date format (MM/dd/yyyy)</summary>
        ArabEmirates,

        /// <summary>Egipt date format (MM/dd/yyyy)</summary>
        Egypt,

        /// <summary>Jewish date format (MM/dd/yyyy)</summary>
        Israel,

        /// <summary>Japanese date format (MM/dd/yyyy)</summary>
        Japan,

        /// <summary>Korean date format (MM/dd/yyyy)</summary>
        SouthKorea,

        /// <summary>Thailand date format (MM/dd/yyyy)</summary>
        Thailand,

        /// <summary>Chinese date format (MM/dd/yyyy)</summary>
        China,

        /// <summary>Hong Kong date format (MM/dd/yyyy)</summary>
        HongKong,

        /// <summary>Taiwan date format (MM/dd/yyyy)</summary>
        Taiwan,
        
        /// <summary>Australian date format (dd/MM/yyyy)</summary>
        Australia,

        /// <summary>Canadian date format (yyyy-MM-dd)</summary>
        Canada,

        /// <summary>British date format (dd/MM/yyyy)</summary>
        GreatBritain,

        /// <summary>Indian date format (dd-MM-yyyy)</summary>
        India,

        /// <summary>German date format (dd.MM.yyyy)</summary>
        Germany,

        /// <summary>Vietnamese date format (dd/MM/yyyy)</summary>
        Vietnam,

        /// <summary>Spanish date format (dd/MM/yyyy)</summary>
        Spain,

        /// <summary>Danish date format (yyyy-MM-dd)</summary>
        Denmark,

        /// <summary>Austrian date format (yyyy-MM-dd)</summary>
        Austria,

        /// <summary>Greek date format (yyyy-MM-dd)</summary>
        Greece,

        /// <summary>Brazilian date format (dd/MM/yyyy)</summary>
        Brazil,

        /// <summary>Czech date format (dd. MM yyyy)</summary>
        Czech,

        /// <summary>French date format (dd/MM/yyyy)</summary>
        France,

        /// <summary>Finland date format (d.M.yyyy)</summary>
        Finland,

        /// <summary>Russian date format (dd.MM.yyyy)</summary>
        Russia,

        /// <summary>Swedish (yyyy-MM-dd)</summary>
        Sweden,

        /// <summary>Swiss (dd.MM.yyyy)</summary>
        Switzerland
    }

    /// <summary>
    /// Integer is the first member and so the default of an unset NumericFormat. Members take
    /// implicit values in declaration order, so reordering changes what each existing name stands
    /// for.
    /// </summary>
    public enum NumericFormat 
     {
        Integer,
        Double,
        Coin,
        Percentage
    }
}
