/* Stand-in for the QueryLoader preloader plugin (no registry serves it): only QueryLoader.init, written from Preloader's call. */
var QueryLoader = {
    init: function (text) {
        var overlay = $('<div class="QOverlay"></div>').css({ position: 'fixed', top: 0, left: 0, width: '100%', height: '100%' });
        var bar = $('<div class="QLoader"></div>').css({ position: 'absolute', top: '50%', left: 0, width: '0%' });
        var amount = $('<div class="QAmt"></div>').css({ position: 'absolute', top: '50%', left: '50%' });
        var images = $('img'), loaded = 0;
        function show() {
            var share = images.length ? Math.round(100 * loaded / images.length) : 100;
            bar.css('width', share + '%');
            amount.text(text + ' ' + share + '%');
        }
        function done() {
            loaded = images.length;
            show();
            overlay.fadeOut(300, function () { overlay.remove(); });
        }
        overlay.append(bar, amount).appendTo('body');
        images.each(function () {
            if (this.complete) loaded++;
            else $(this).one('load error', function () { loaded++; show(); });
        });
        show();
        if (document.readyState === 'complete') done();
        else $(window).on('load', done);
    }
};
