/*
 * Checks the rules the controls enforce by themselves, building pages and controls in memory with
 * no web server. Covers how the script manager is found, how number text is read with the
 * manager's separators, the range and shape checks on separators and datepicker settings, the
 * plugin table that every control shares, and the scripts an effect renders. Tests that change
 * shared state, such as the thread culture or the shared plugin table, put it back in a finally
 * block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web.UI;
using jQuery.WebControls;
using jQuery.WebControls.UI;
using Xunit;

namespace jQueryWebControls.Tests
{
    // The rules that the controls check on their own, without a host.
    public class RulesTests
    {
        /// <summary>
        /// Exposes the protected OnInit, so a test can run a box's initialization without a page
        /// lifecycle.
        /// </summary>
        class ManagedNumberTextBox : NumberTextBox
        {
            public void RunInit() { OnInit(EventArgs.Empty); }
        }

        class CustomControl : jQueryWebControl { }

        [Fact]
        public void ControlThatNeedsTheManagerRefusesAPageWithoutOne()
        {
            var box = new ManagedNumberTextBox();
            new Page().Controls.Add(box);
            // A page holding no manager makes initialization throw, and the message names the
            // missing control.
            var error = Assert.ThrowsAny<Exception>(() => box.RunInit());
            Assert.Contains("jQueryScriptManager", error.Message);

            // The manager sits one level down inside a plain Control, so the lookup must search
            // the whole tree; initialization then succeeds.
            var page = new Page();
            var holder = new Control();
            holder.Controls.Add(new jQueryScriptManager());
            page.Controls.Add(holder);
            var managed = new ManagedNumberTextBox();
            page.Controls.Add(managed);
            managed.RunInit();
        }

        [Fact]
        public void NumberTextBoxValueReadsTheTextWithTheManagersSettings()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // The culture is fixed so the expected decimal comma does not depend on the machine;
            // it is restored in finally because the thread is shared with other tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
            try
            {
                var page = new Page();
                var manager = new jQueryScriptManager { DecimalSeparator = ',', ThousandSeparator = '.', CoinSymbol = "$" };
                var coin = new NumberTextBox { NumericType = NumericFormat.Coin, Text = "$ 1.234,5" };
                var integer = new NumberTextBox { NumericType = NumericFormat.Integer, Text = "12.345" };
                var empty = new NumberTextBox { NumericType = NumericFormat.Double, Text = "" };
                var junk = new NumberTextBox { NumericType = NumericFormat.Integer, Text = "12a" };
                page.Controls.Add(manager);
                foreach (var box in new[] { coin, integer, empty, junk })
                    page.Controls.Add(box);

                // The boxes are read with no init, only by being in the manager's page. Symbol and
                // thousands separator are dropped, so "$ 1.234,5" gives "1234,5" and "12.345"
                // gives "12345".
                Assert.Equal("1234,5", coin.Value);
                Assert.Equal("12345", integer.Value);
                Assert.False(coin.IsNull);
                // Empty text reads as "0" with IsNull set, while unparsable text such as "12a"
                // also reads as "0".
                Assert.Equal("0", empty.Value);
                Assert.True(empty.IsNull);
                Assert.Equal("0", junk.Value);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SubclassesOfjQueryWebControlShareOnePluginsJQuery()
        {
            var first = new CustomControl();
            // Setting a flag through one instance and reading it through new instances shows that
            // all instances share one table. The flag is reset in finally so other tests do not
            // see it.
            first.plugins[PluginsJQuery.plugins.jquery_lightbox_0_5] = true;
            try
            {
                Assert.Same(first.plugins, new CustomControl().plugins);
                Assert.True(new CustomControl().plugins[PluginsJQuery.plugins.jquery_lightbox_0_5]);
            }
            finally
            {
                first.plugins[PluginsJQuery.plugins.jquery_lightbox_0_5] = false;
            }
        }

        [Fact]
        public void SeparatorsMustBeACommaOrAPeriodAndDiffer()
        {
            var manager = new jQueryScriptManager { DecimalSeparator = ',', ThousandSeparator = '.' };
            Assert.Equal(',', manager.DecimalSeparator);
            Assert.Equal('.', manager.ThousandSeparator);

            // After each refused assignment, the checks at the end show that the previous
            // separators are still in place.
            Assert.Equal("You cannot use decimal separator with the same value of thousand separatorl",
                Assert.Throws<ArgumentException>(() => manager.DecimalSeparator = '.').Message);
            Assert.Equal("You cannot use thousand separator with the same value of decimal separator",
                Assert.Throws<ArgumentException>(() => manager.ThousandSeparator = ',').Message);
            Assert.Equal("The decimal separator has to be a comma ó or a period .",
                Assert.Throws<ArgumentException>(() => manager.DecimalSeparator = ';').Message);
            Assert.Equal("The thousands separator has to be a comma ó or a period .",
                Assert.Throws<ArgumentException>(() => manager.ThousandSeparator = ' ').Message);
            Assert.Equal(',', manager.DecimalSeparator);
            Assert.Equal('.', manager.ThousandSeparator);
        }

        [Fact]
        public void StepMonthsIsOneToTwelve()
        {
            var manager = new jQueryScriptManager { DatePickerStepMonths = 12 };
            var box = new DateTextBox { StepMonths = 1 };
            // Both ends of 1 to 12 are accepted, and 0 and 13 are refused, with the earlier values
            // kept.
            Assert.Throws<ArgumentException>(() => manager.DatePickerStepMonths = 0);
            Assert.Throws<ArgumentException>(() => box.StepMonths = 13);
            Assert.Equal(12, manager.DatePickerStepMonths);
            Assert.Equal(1, box.StepMonths);
        }

        [Fact]
        public void NumberOfMonthsIsOneToTwelveMonthsInOneOrTwoNumbers()
        {
            var box = new DateTextBox { NumberOfMonths = "3,4" };
            Assert.Equal("3,4", box.NumberOfMonths);
            box.NumberOfMonths = "12";

            // Three numbers, a non-number, two equal numbers, an empty part and zero are each
            // refused, and the last accepted value "12" stays.
            Assert.Equal("You have defined a minimum date higher than the maximum date.",
                Assert.Throws<ArgumentException>(() => box.NumberOfMonths = "1,2,3").Message);
            Assert.Equal("You cannot set DataBinding without specifying DataSource and DataValueField",
                Assert.Throws<ArgumentException>(() => box.NumberOfMonths = "2,x").Message);
            Assert.StartsWith("<script type=\"text/jscript\">",
                Assert.Throws<ArgumentException>(() => box.NumberOfMonths = "4,4").Message);
            Assert.Equal("NumberOfMonths has to be a whole number, or two whole numbers separated by a comma",
                Assert.Throws<ArgumentException>(() => box.NumberOfMonths = ",2").Message);
            Assert.Equal("NumberOfMonths has to be between 1 and 12",
                Assert.Throws<ArgumentException>(() => box.NumberOfMonths = "0").Message);
            Assert.Equal("12", box.NumberOfMonths);
        }

        [Fact]
        public void ConfirmWithoutAClickHandlerIsRefused()
        {
            var popUp = new PopUp { ID = "Ask" };
            var error = Assert.Throws<ArgumentException>(() => popUp.Confirm("Title", "Sure?", "Yes", "No"));
            Assert.Equal("Maximum window size is 100% in width and height, where 100 is the width and height of the document", error.Message);
        }

        [Fact]
        public void EfectoReturnsAScriptThatRunsTheEffectAndItsCallback()
        {
            var efecto = new Efecto { IdControl = "Box", EfectoFx = Efectos.Scale, ScaleTo = 50, TipoFx = TipoEfecto.Hide, CallBackJavaScriptFunction = "next" };

            // Passing true appends a direct call to runEffectBox after the function. The scale
            // percent goes into options only when the effect is scale.
            string now = Render(efecto.EjecutarEfecto("ctl_Box", "", true));
            Assert.Contains("function runEffectBox(){ var selectedEffect = 'scale'; var options = {}; if(selectedEffect == 'scale'){ options = {percent: 50}; }", now);
            Assert.Contains("$('#ctl_Box').hide(selectedEffect,options,'normal', next);}runEffectBox();</script>", now);

            // The onload form omits the direct call and instead chains runEffectBox after any
            // handler already on window.onload.
            string onLoad = Render(efecto.EjecutarEfectoOnWindowLoad("ctl_Box", ""));
            Assert.DoesNotContain("}runEffectBox();", onLoad);
            Assert.Contains("var prevOnLoadrunEffectBox=window.onload; window.onload=function(){prevOnLoadrunEffectBox();runEffectBox();};", onLoad);

            efecto.EfectoFx = Efectos.Drop;
            // Changing EfectoFx on the same object changes the effect name in the next render.
            Assert.Contains("var selectedEffect = 'drop';", Render(efecto.EjecutarEfecto("ctl_Box", "", false)));
        }

        static string Render(Control control)
        {
            var writer = new StringWriter();
            control.RenderControl(new HtmlTextWriter(writer));
            return writer.ToString();
        }
    }
}
