<%@ Page Language="C#" %>
<%@ Import Namespace="jQuery.WebControls.UI" %>
<%@ Import Namespace="jQuery.WebControls.RocketDock" %>
<script runat="server">
    // The dock's icons and the chained effects are lists of the controls, filled here on every request.
    protected void Page_Init(object sender, EventArgs e)
    {
        Icono home = new Icono { ID = "Home", ImageUrl = "~/images/red.png", ToolTip = "Home", AlternateText = "Home" };
        home.Click += Home_Click;
        Dock.Icons.Add(home);
        Dock.Icons.Add(new Icono { ID = "Older", ImageUrl = "~/images/blue.png", ToolTip = "Older popup", AlternateText = "Older popup", PostBackUrl = "~/Smart.aspx" });

        Effects.Controles.Add(new jQueryEffect { IdControl = "FxOne", Effect = Effect.Highlight });
        Effects.Controles.Add(new jQueryEffect { IdControl = "FxTwo", Effect = Effect.Shake });
        Effects.Controles.Add(new jQueryEffect { IdControl = "FxThree", Effect = Effect.Pulsate });
        MoreEffects.Controles.Add(new jQueryEffect { IdControl = "FxFour", Effect = Effect.Highlight });
        MoreEffects.Controles.Add(new jQueryEffect { IdControl = "FxFive", Effect = Effect.Pulsate });
        OneEffect.Controles.Add(new jQueryEffect { IdControl = "FxSix", Effect = Effect.Drop, EffectType = EffectType.Show });
        form1.Controls.Add(new SiteNote { Text = "A note of the site's own code." });
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["theme"] != null)
            Manager.DefaultCssUI = (DefaultStyle)Enum.Parse(typeof(DefaultStyle), Request.QueryString["theme"]);
    }

    protected void Send_Click(object sender, EventArgs e)
    {
        Result.Text = string.Format("Coin={0} ({1}); Integer={2} ({3}); Date={4:yyyy-MM-dd}; Simple={5}; Range={6}-{7}; Half={8}; HalfRange={9}-{10}",
            CoinBox.Value, CoinBox.IsNull ? "empty" : "set", IntegerBox.Value, IntegerBox.IsNull ? "empty" : "set",
            DateBox.Value, SimpleSlider.Value, RangeSlider.MinimumValue, RangeSlider.MaximumValue,
            HalfSlider.Value, HalfRangeSlider.MinimumValue, HalfRangeSlider.MaximumValue);
    }

    protected void ShowInformation_Click(object sender, EventArgs e) { Dialog.Show("Information", "Saved.", MessageType.Information); Notice.Show("Notice", "Also saved.", MessageType.Information); }
    protected void ShowConfirm_Click(object sender, EventArgs e) { Dialog.Confirm("Confirm", "Delete it?", "Yes", "No"); }
    protected void ShowPrompt_Click(object sender, EventArgs e) { Dialog.Show("Prompt", "Your name?", MessageType.Prompt); }
    protected void Dialog_Click(object sender, EventArgs e) { Result.Text = "CallbackPrompt=" + Dialog.CallbackPrompt + "; ValuePrompt=" + Dialog.ValuePrompt; }
    protected void Dialog_CloseDialog(object sender, EventArgs e) { Result.Text = "Dialog closed"; }
    protected void Tabs_IndexChanged(Tab tab) { Result.Text = "Tab: " + tab.TabTitle; }
    protected void Home_Click(object sender, ImageClickEventArgs e) { Result.Text = "Icon: Home"; }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>jQueryWebControls example</title>
    <script type="text/javascript">window.onload = function () { document.getElementById('OwnOnload').innerHTML = 'own onload ran'; };</script>
</head>
<body>
    <form id="form1" runat="server">
        <jq:jQueryScriptManager ID="Manager" runat="server" AreaLocal="Spain" DecimalSeparator="," ThousandSeparator="." CoinSymbol="€" CssClassButtons="button" DatePickerStepMonths="3" />
        <jq:Preloader ID="Loader" runat="server" Text="Loading" />
        <h1>jQueryWebControls</h1>
        <p>Theme: <a href="?theme=Lightness">Lightness</a> <a href="?theme=Darkness">Darkness</a> <a href="?theme=Smoothness">Smoothness</a>
           <a href="?theme=BlueStart">BlueStart</a> <a href="?theme=Blitzer">Blitzer</a></p>
        <p><asp:Label ID="Result" runat="server" /></p>

        <h2>Numbers, dates and sliders</h2>
        <p>Coin <jq:NumberTextBox ID="CoinBox" runat="server" NumericType="Coin" />
           Integer <jq:NumberTextBox ID="IntegerBox" runat="server" NumericType="Integer" AllowNegatives="true" /></p>
        <p>Date <ui:DateTextBox ID="DateBox" runat="server" /> Two months <ui:DateTextBox ID="TwoMonthsBox" runat="server" NumberOfMonths="2" /></p>
        <ui:Slider ID="SimpleSlider" runat="server" Minimum="0" Maximum="100" Value="40" ShowLabel="true" LabelText="Today's value =" OnClientChange="sliderChanged" />
        <ui:Slider ID="RangeSlider" runat="server" SliderType="Range" Minimum="0" Maximum="100" Value="20,80" ShowLabel="true" LabelText="Range =" />
        <ui:Slider ID="HalfSlider" runat="server" Minimum="0" Maximum="10" Step="0.5" Value="2.5" ShowLabel="true" LabelText="Half =" />
        <ui:Slider ID="HalfRangeSlider" runat="server" SliderType="Range" Minimum="0" Maximum="10" Step="0.5" Value="2.5,7.5" ShowLabel="true" LabelText="Half range =" />
        <p id="SliderChange"></p>
        <script type="text/javascript">function sliderChanged(event, ui) { $('#SliderChange').text('changed to ' + ui.value); }</script>
        <asp:Button ID="Send" runat="server" Text="Send" CssClass="button" OnClick="Send_Click" />

        <h2>Effects</h2>
        <ui:ControlFx ID="Effects" runat="server" ConcatenarEffects="true" />
        <div id="FxOne">First</div><div id="FxTwo">Second</div><div id="FxThree">Third</div>
        <ui:ControlFx ID="MoreEffects" runat="server" ConcatenarEffects="true" />
        <div id="FxFour">Fourth</div><div id="FxFive">Fifth</div>
        <ui:ControlFx ID="OneEffect" runat="server" ConcatenarEffects="true" />
        <div id="FxSix" style="display:none">Sixth</div>
        <p id="OwnOnload"></p>

        <h2>Dialogs</h2>
        <ui:PopUp ID="Dialog" runat="server" OnClick="Dialog_Click" OnCloseDialog="Dialog_CloseDialog" CloseOnEscape="true" />
        <ui:PopUp ID="Notice" runat="server" />
        <asp:Button ID="ShowInformation" runat="server" Text="Show" CssClass="button" OnClick="ShowInformation_Click" />
        <asp:Button ID="ShowConfirm" runat="server" Text="Confirm" CssClass="button" OnClick="ShowConfirm_Click" />
        <asp:Button ID="ShowPrompt" runat="server" Text="Prompt" CssClass="button" OnClick="ShowPrompt_Click" />
        <ui:PopUpPanel ID="Panel" runat="server" MessageTitle="A panel" Modal="false" Width="300px">
            <p>A panel shown as a dialog.</p>
        </ui:PopUpPanel>

        <h2>Tabs</h2>
        <ui:TabControl ID="Tabs" runat="server" OnTabControlIndexChanged="Tabs_IndexChanged">
            <ui:Tab ID="First" runat="server" TabTitle="First">The first tab.</ui:Tab>
            <ui:Tab ID="Hidden" runat="server" TabTitle="Hidden" Visible="false">A hidden tab.</ui:Tab>
            <ui:Tab ID="Second" runat="server" TabTitle="Second">The second tab.</ui:Tab>
            <ui:Tab ID="Third" runat="server" TabTitle="Third" Height="120px" ForeColor="Green">The third tab.</ui:Tab>
        </ui:TabControl>

        <h2>Dock</h2>
        <dock:RocketDockMenu ID="Dock" runat="server" />

        <h2>Gallery</h2>
        <gallery:iGalleryControl ID="Gallery" runat="server" ImageFolder="~/images" />
        <gallery:iGalleryControl ID="SmallGallery" runat="server" ImageFolder="~/images" ThumbnailHeight="36px" />
        <p>Thumbnail: <img id="Thumb" src="thumb.axd?i=~/images/green.png&amp;w=40&amp;h=30" alt="thumbnail" /></p>
    </form>
</body>
</html>
