/*
 * Serves JPEG thumbnails of image files under the application folder, and renders an image wrapped
 * in a link to the same URL. ThumbImageHandler takes the image path and target size from the query
 * string. It refuses with a 404 any path that resolves outside the application's physical root,
 * then writes a resized copy to the response. ThumbImage writes its own a and img markup instead
 * of the base Image tag.
 */
using System;
using drawing = System.Drawing;



using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.ServiceModel.Configuration;
using System.Xml.Serialization;
using System.Drawing.Printing;
using System.Windows.Forms.Design.Behavior;
using System.Net.Configuration;
using System.ComponentModel;



namespace jQuery.WebControls.ImageGallery
{
    public class ThumbImageHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            string _source = (context.Request.QueryString["i"] == null ? string.Empty : context.Request.QueryString["i"].ToString());
            // w and h default to 100 when absent; a value that is not an integer makes Int32.Parse
            // throw.
            int _width  = (context.Request.QueryString["w"] == null ? 100 : Int32.Parse(context.Request.QueryString["w"].ToString()));
            int _height = (context.Request.QueryString["h"] == null ? 100 : Int32.Parse(context.Request.QueryString["h"].ToString()));

            string _root = System.IO.Path.GetFullPath(context.Request.PhysicalApplicationPath);
            // The trailing separator keeps the prefix test from accepting a sibling folder: a root
            // of C:\site\ does not match C:\site2\a.jpg.
            if (!_root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                _root += System.IO.Path.DirectorySeparatorChar;
            string _path = System.IO.Path.GetFullPath(context.Server.MapPath(_source));
            if (!_path.StartsWith(_root, StringComparison.OrdinalIgnoreCase))
                throw new HttpException(404, "Not found");

            // A thumbnail is never larger than its image, and both are released once written.
            using (var _image = drawing.Image.FromFile(_path))
            using (var _thumb = CreateThumbnail(_image, Math.Min(_width, _image.Width), Math.Min(_height, _image.Height)))
                _thumb.Save(context.Response.OutputStream, drawing.Imaging.ImageFormat.Jpeg);
        }

        public bool IsReusable{get{return true;}}

        private drawing.Image CreateThumbnail(drawing.Image image, int thumbWidth,int thumbHeight)
        {
            // The size is used as given, so the aspect ratio is not kept: an 800x600 image with
            // w=100 and h=100 yields a 100x100 thumbnail.
            return image.GetThumbnailImage(thumbWidth, thumbHeight, () => false, IntPtr.Zero);
        }
    }

    [ToolboxData("<{0}:ThumbImage runat=server></{0}:ThumbImage>")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter)), DefaultProperty("Text")]
    public class ThumbImage : System.Web.UI.WebControls.Image
    {
        protected override void Render(HtmlTextWriter writer)
        {
            string _newImage = string.Format("<a href=\"{0}\"><img src=\"{0}\" alt=\"{1}\" style=\"width:{2};height:{3}\" /></a>", Page.ResolveUrl(ImageUrl), AlternateText, (Width.Value > 0 ? Width.ToString() : "auto"), (Height.Value > 0 ? Height.ToString() : "auto"));
            writer.Write(_newImage);
        }
    }
}
