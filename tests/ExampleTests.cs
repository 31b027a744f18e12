/*
 * Exercises each control of the example site end to end over HTTP. Each test reads the rendered
 * page, checks the script and markup the controls wrote into it, then posts the form back with
 * chosen fields and reads the server's answer from the Result span. The postbacks re-send the
 * hidden fields of the page they start from, so each step carries the state left by the one before
 * it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace jQueryWebControls.Tests
{
    // Each job of the example site, driven through the host as a browser would.
    [Collection("example")]
    public class ExampleTests
    {
        readonly ExampleHost host;

        public ExampleTests(ExampleHost host)
        {
            this.host = host;
        }

        static Dictionary<string, string> Fields(params string[] pairs)
        {
            var fields = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2)
                fields[pairs[i]] = pairs[i + 1];
            return fields;
        }

        [Fact]
        public void EveryScriptAndStyleThatTheControlsRegisterAnswers()
        {
            string page = host.Get("");
            // Fetches every script the page links by a root-relative src; the src is HTML-decoded
            // because query strings are written with &amp;. Each fetch goes through Get, so any
            // script that does not answer 200 fails the test.
            string scripts = string.Join("\n", Regex.Matches(page, "<script src=\"/([^\"]+)\"").Cast<Match>()
                .Select(m => host.Get(WebUtility.HtmlDecode(m.Groups[1].Value))));

            Assert.Contains("jQuery v1.9.1", scripts);
            Assert.Contains("jQuery UI - v1.10.3", scripts);
            Assert.DoesNotContain("require('jquery')", scripts);
            // A localized month name shows that the datepicker's regional script was served
            // alongside the library.
            Assert.Contains("\"enero\"", scripts);
            foreach (string plugin in new[] { "QueryLoader", "$.fn.format", "$.fn.lightBox", "$.fn.Fisheye" })
                Assert.Contains(plugin, scripts);
            Assert.Contains(".ui-widget", host.Get("css/uiLightness/jquery-ui-1.8.17.custom.css"));
            Assert.Contains("#jquery-overlay", host.Get("css/iGalleryLightbox/jquery.lightbox-0.5.css"));
            // Text rendered by the site's own control without a namespace shows that such controls
            // render next to the library's.
            Assert.Contains("A note of the site's own code.", page);
        }

        [Fact]
        public void EachDefaultStyleIsExtractedAndLinked()
        {
            // For each theme passed in the query string, the page must link that theme's
            // stylesheet, the stylesheet must be served, and its images folder must exist on disk
            // with files in it.
            foreach (string theme in new[] { "Darkness", "Smoothness", "BlueStart", "Blitzer" })
            {
                string css = "css/ui" + theme + "/jquery-ui-1.8.17.custom.css";
                Assert.Contains("href=\"" + css + "\"", host.Get("?theme=" + theme));
                Assert.Contains(".ui-widget", host.Get(css));
                Assert.NotEmpty(Directory.GetFiles(Path.Combine(host.Site, "css", "ui" + theme, "images")));
            }
        }

        [Fact]
        public void NumberTextBoxValueOfFormattedText()
        {
            // The "Send" field stands for clicking the submit button. The coin text carries its
            // symbol and a thousands separator, and the Integer box is posted empty.
            string page = host.PostBack("Default.aspx", host.Get(""), Fields("CoinBox", "€ 1.234,5", "IntegerBox", "", "Send", "Send"));
            Assert.Contains("Coin=1234,5 (set); Integer=0 (empty)", ExampleHost.Result(page));
            Assert.Contains("$(\".nftbCoin\").format({ symbol:\"€\", format: \"€ #,###.##\", locale: \"es\" });", page);
        }

        [Fact]
        public void DateTextBoxValue()
        {
            // The date is posted day first and must come back in year-month-day order. This shows
            // the text is parsed with the day before the month.
            string page = host.PostBack("Default.aspx", host.Get(""), Fields("DateBox", "15/12/2026", "Send", "Send"));
            Assert.Contains("Date=2026-12-15", ExampleHost.Result(page));
            Assert.Contains("$('.DateTextBoxPicker').datepicker({stepMonths: 3", page);
            Assert.Contains("id=\"DateBox\" class=\"DateTextBoxPicker", page);
        }

        [Fact]
        public void NumberOfMonthsAloneGetsItsOwnDatepicker()
        {
            Assert.Contains("$('#TwoMonthsBox').datepicker({changeMonth:false, changeYear:false, stepMonths: 3, numberOfMonths: 2});", host.Get(""));
        }

        [Fact]
        public void SliderValues()
        {
            // A range slider posts both handles as one comma-separated field, and the page written
            // back restores them as values: [10,60].
            string page = host.PostBack("Default.aspx", host.Get(""), Fields("SimpleSlider", "75", "RangeSlider", "10,60", "Send", "Send"));
            Assert.Contains("Simple=75; Range=10-60", ExampleHost.Result(page));
            Assert.Contains("value: 75,", page);
            Assert.Contains("values: [10,60],", page);
        }

        [Fact]
        public void SliderDecimalsAreWrittenAndReadWithAPeriod()
        {
            string first = host.Get("");
            Assert.Contains("$('#slider-HalfSlider').slider({range: false,min: 0,max: 10,step: 0.5,value: 2.5,", first);
            // A period must be used in posted decimals, because a comma already separates the two
            // handles of a range. The Result line shows the server's own number format (2,5),
            // while the script and the label keep the period.
            string page = host.PostBack("Default.aspx", first, Fields("HalfSlider", "3.5", "HalfRangeSlider", "2.5,7", "Send", "Send"));
            Assert.Contains("Half=3.5; HalfRange=2,5-7", ExampleHost.Result(page));
            Assert.Contains("step: 0.5,values: [2.5,7],", page);
            Assert.Contains("<label id=\"lbHalfRangeSlider\">Half range = 2.5 - 7</label>", page);
        }

        [Fact]
        public void TwoSlidersEachGetTheirScriptAndOnClientChangeIsHandedOn()
        {
            string page = host.Get("");
            Assert.Contains("$('#slider-SimpleSlider').slider({range: false,min: 0,max: 100,step: 1,change: sliderChanged,", page);
            Assert.Contains("$(\"#lbSimpleSlider\").html('Today\\u0027s value = ' + ui.value);", page);
            Assert.Contains("$('#slider-RangeSlider').slider({range: true,min: 0,max: 100,step: 1,values: [20,80],", page);
        }

        [Fact]
        public void ThreeChainedEffectsEachCallTheNext()
        {
            string page = host.Get("");
            // Each effect's function passes the next one's function as its callback, so FxOne
            // starts FxTwo, and FxTwo starts FxThree. Only the first function is bound to
            // window.onload, and only when no handler is set yet.
            Assert.Contains("$('#FxOne').effect(selectedEffect,options,'normal', runEffectFxTwo);}if(window.onload == null){window.onload=runEffectFxOne;}", page);
            Assert.Contains("function runEffectFxTwo(){ var selectedEffect = 'shake';", page);
            Assert.Contains("$('#FxTwo').effect(selectedEffect,options,'normal', runEffectFxThree);}", page);
            Assert.Contains("function runEffectFxThree(){ var selectedEffect = 'pulsate';", page);
        }

        [Fact]
        public void ChainedEffectsRunAfterThePagesOwnOnload()
        {
            // When the page already has an onload handler, it is kept and run first, and the chain
            // starts after it.
            Assert.Contains("else {var prevOnLoadrunEffectFxOne=window.onload; window.onload=function(){prevOnLoadrunEffectFxOne();runEffectFxOne();};}", host.Get(""));
        }

        [Fact]
        public void SecondChainedControlFxGetsItsScripts()
        {
            string page = host.Get("");
            // A second chain on the same page gets its own functions, named after its own first
            // control.
            Assert.Contains("$('#FxFour').effect(selectedEffect,options,'normal', runEffectFxFive);}if(window.onload == null)", page);
            Assert.Contains("function runEffectFxFive(){ var selectedEffect = 'pulsate';", page);
        }

        [Fact]
        public void ChainOfOneEffectRunsOnLoad()
        {
            string page = host.Get("");
            Assert.Contains("function runEffectFxSix(){ var selectedEffect = 'drop';", page);
            // With nothing to chain to, the effect call passes no callback, and a show effect uses
            // show instead of effect.
            Assert.Contains("$('#FxSix').show(selectedEffect,options,'normal');}if(window.onload == null){window.onload=runEffectFxSix;}", page);
        }

        [Fact]
        public void PopUpAnswersReachItsHandlers()
        {
            // The first postback asks for the prompt. The page that comes back carries the text
            // box and the __doPostBack call, whose argument is the button, then True, then the
            // typed text, joined by semicolons.
            string prompt = host.PostBack("Default.aspx", host.Get(""), Fields("ShowPrompt", "Prompt"));
            Assert.Contains("<input type='text' id='txtmDialog'", prompt);
            Assert.Contains("__doPostBack('Dialog','btn;True;' + $('#txtmDialog').val())", prompt);
            // Posting the Dialog target with that argument, as the dialog's button would, must
            // hand both the flag and the text to the page's handler.
            string answer = host.PostBack("Default.aspx", prompt, Fields("__EVENTTARGET", "Dialog", "__EVENTARGUMENT", "btn;True;Ana"));
            Assert.Equal("CallbackPrompt=True; ValuePrompt=Ana", ExampleHost.Result(answer));

            string information = host.PostBack("Default.aspx", answer, Fields("ShowInformation", "Show"));
            Assert.Contains("$('#mDialog').dialog({", information);
            Assert.Contains("$('#mNotice').dialog({", information);
            // The argument starting with "esc" and carrying False stands for closing the dialog
            // without a button.
            string closed = host.PostBack("Default.aspx", information, Fields("__EVENTTARGET", "Dialog", "__EVENTARGUMENT", "esc;False;"));
            Assert.Equal("Dialog closed", ExampleHost.Result(closed));
        }

        [Fact]
        public void SelectedTabIsKeptAndItsTitleRaised()
        {
            // Posting index 3 selects the third tab, while the script gets active:2. The posted
            // index therefore counts from one, and jQuery UI's active counts from zero.
            string page = host.PostBack("Default.aspx", host.Get(""), Fields("__EVENTTARGET", "Tabs", "mTabsSelectedIndex", "3"));
            Assert.Equal("Tab: Third", ExampleHost.Result(page));
            Assert.Contains("$('#mTabs').tabs({ heightStyle: 'auto', active:2,", page);
            Assert.Contains("<div id='mTabs-tab-3' style='height: 110px;color: Green;'>", page);
            // A later postback from another button must keep the same tab active, because the
            // selection travels in the re-sent form fields.
            Assert.Contains("$('#mTabs').tabs({ heightStyle: 'auto', active:2,", host.PostBack("Default.aspx", page, Fields("Send", "Send")));
        }

        [Fact]
        public void DockIconClickAndPostBackUrl()
        {
            string page = host.Get("");
            Assert.Contains("<a class=\"dock-item\" onmouseover=\"\" href=\"Smart.aspx\">", page);
            Assert.Contains("$('#mDock').Fisheye({maxWidth: 64,items: 'a',itemsText: 'span',container: '.dock-container',itemWidth: 48,proximity: 50,", page);
            // The event target joins the dock's id and the icon's name with $, and the handler
            // reports that icon by name.
            Assert.Equal("Icon: Home", ExampleHost.Result(host.PostBack("Default.aspx", page, Fields("__EVENTTARGET", "Dock$Home"))));
        }

        [Fact]
        public void TwoGalleriesEachShowTheFolderWithTheLightbox()
        {
            string page = host.Get("");
            foreach (string gallery in new[] { "mGallery", "mSmallGallery" })
            {
                Assert.Contains("$(function() { $('#" + gallery + " a').lightBox(); });", page);
                // The lazy match stops at the first closing div, so each gallery's three image
                // links must sit in its div with no nested div before them.
                string markup = Regex.Match(page, "<div id=\"" + gallery + "\">.*?</div>").Value;
                Assert.Equal(3, Regex.Matches(markup, "<li><a href=\"/images/\\w+\\.png\"><img ").Count);
            }
            Assert.Contains("style=\"width:auto;height:36px\"", page);
        }

        [Fact]
        public void ThumbnailOfTheAskedSizeAndNothingOutsideTheSite()
        {
            var response = host.Send("thumb.axd?i=~/images/green.png&w=40&h=30");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            byte[] data = response.Content.ReadAsByteArrayAsync().Result;
            // The first two bytes FF D8 are the JPEG start-of-image marker.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, data.Take(2).ToArray());
            using (var image = Image.FromStream(new MemoryStream(data)))
                Assert.Equal(new Size(40, 30), image.Size);

            // A request for 1000×1000 comes back as 160×120, so the requested size does not bring
            // the size past that.
            using (var image = Image.FromStream(host.Send("thumb.axd?i=~/images/green.png&w=1000&h=1000").Content.ReadAsStreamAsync().Result))
                Assert.Equal(new Size(160, 120), image.Size);

            // A path that climbs above the site root through ~/../ is answered with 404 and no
            // image.
            Assert.Equal(HttpStatusCode.NotFound, host.Send("thumb.axd?i=~/../package.json").StatusCode);
        }

        [Fact]
        public void PreloaderStylesAndInit()
        {
            string page = host.Get("");
            Assert.Contains(".QOverlay { background-color: ", page);
            Assert.Contains(".QLoader { background-color: #CCCCCC; height: 1px;}", page);
            Assert.Contains("QueryLoader.init('Loading');", page);
        }

        [Fact]
        public void OlderPopUpWritesItsScriptsAndTakesTheAnswer()
        {
            // The page's control ids carry the ctl00$Main$ prefix, so this control sits inside a
            // master page's content. The script files it writes by name must also be served.
            string page = host.Get("Smart.aspx");
            Assert.Contains("<script type=\"text/javascript\" src=\"js/jquery_1_3_2_min.js\"></script>", page);
            Assert.Contains("<script type=\"text/javascript\" src=\"js/jquery_ui_1_7_2_custom_min.js\"></script>", page);
            Assert.Contains("jQuery v1.9.1", host.Get("js/jquery_1_3_2_min.js"));
            Assert.Contains("jQuery UI - v1.10.3", host.Get("js/jquery_ui_1_7_2_custom_min.js"));

            string asked = host.PostBack("Smart.aspx", page, Fields("ctl00$Main$Ask", "Ask"));
            Assert.Contains("function Mostrarmctl00_Main_Smart(){$('#mctl00_Main_Smart').dialog({modal: true,", asked);
            Assert.Contains("__doPostBack('ctl00$Main$Smart','True;' + $('#txtmctl00_Main_Smart').val() + '');", asked);
            // The argument of this control has no button part, only the flag and the text, joined
            // by a semicolon.
            string answered = host.PostBack("Smart.aspx", asked, Fields("__EVENTTARGET", "ctl00$Main$Smart", "__EVENTARGUMENT", "True;Luis"));
            Assert.Equal("Respuesta=True; ValorIntroducido=Luis", ExampleHost.Result(answered));
        }
    }
}
