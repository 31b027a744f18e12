/* Stand-in for the jQuery lightBox plugin 0.5 (no registry serves it): only $(links).lightBox(), written from iGalleryControl's call.
   A click on a link shows its image large over a dark overlay, with previous and next among the same links; a click outside,
   the close link or Esc closes it. Its stylesheet is stubs/iGalleryLightbox/jquery.lightbox-0.5.css. */
(function ($) {
    $.fn.lightBox = function () {
        var links = this;

        function close() {
            $('#jquery-overlay, #jquery-lightbox').remove();
            $(document).off('keydown.lightBox');
        }

        function open(index) {
            close();
            var link = links.eq(index);
            var overlay = $('<div id="jquery-overlay"></div>').appendTo('body');
            var box = $('<div id="jquery-lightbox"><div id="lightbox-container-image-box"><img id="lightbox-image" /></div>' +
                '<div id="lightbox-nav"><a href="#" id="lightbox-nav-btnPrev">&laquo; Prev</a>' +
                '<span id="lightbox-image-details"></span>' +
                '<a href="#" id="lightbox-nav-btnNext">Next &raquo;</a> <a href="#" id="lightbox-secNav-btnClose">Close</a></div></div>').appendTo('body');
            box.find('#lightbox-image').attr('src', link.attr('href'));
            box.find('#lightbox-image-details').text((link.attr('title') || link.find('img').attr('alt') || '') + ' (' + (index + 1) + ' / ' + links.length + ')');
            box.find('#lightbox-nav-btnPrev').toggle(index > 0).click(function () { open(index - 1); return false; });
            box.find('#lightbox-nav-btnNext').toggle(index < links.length - 1).click(function () { open(index + 1); return false; });
            box.find('#lightbox-secNav-btnClose').click(function () { close(); return false; });
            overlay.add(box).click(function (e) { if (e.target === this) close(); });
            $(document).on('keydown.lightBox', function (e) { if (e.which === 27) close(); });
        }

        return links.click(function () {
            open(links.index(this));
            return false;
        });
    };
})(jQuery);
