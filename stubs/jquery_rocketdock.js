/* Stand-in for the Interface Fisheye plugin of RocketDock menus (no registry serves it): only $(dock).Fisheye(options),
   written from RocketDockMenu's call. It lays the items side by side in the container at itemWidth, grows each towards
   maxWidth as the pointer comes within proximity pixels of it, and shows its itemsText element while the pointer is over it. */
(function ($) {
    $.fn.Fisheye = function (options) {
        return this.each(function () {
            var dock = $(this), container = dock.find(options.container), items = container.find(options.items);

            function layout(widths) {
                var left = 0, total = 0, i;
                for (i = 0; i < widths.length; i++) total += widths[i];
                if (options.halign === 'center') container.css('left', Math.max(0, (dock.width() - total) / 2));
                items.each(function (i) {
                    $(this).css({ left: left, width: widths[i] });
                    left += widths[i];
                });
                container.css('width', total);
            }

            function widthsFor(x, y) {
                return items.map(function () {
                    var offset = $(this).offset(), width = $(this).outerWidth(), height = $(this).outerHeight();
                    var dx = Math.max(0, Math.abs(x - (offset.left + width / 2)) - width / 2);
                    var dy = Math.max(0, Math.abs(y - (offset.top + height / 2)) - height / 2);
                    var distance = Math.sqrt(dx * dx + dy * dy);
                    if (distance >= options.proximity) return options.itemWidth;
                    return options.itemWidth + (options.maxWidth - options.itemWidth) * (1 - distance / options.proximity);
                }).get();
            }

            items.find(options.itemsText).hide();
            items.hover(function () { $(this).find(options.itemsText).show(); },
                        function () { $(this).find(options.itemsText).hide(); });
            layout(items.map(function () { return options.itemWidth; }).get());
            $(document).on('mousemove', function (e) { layout(widthsFor(e.pageX, e.pageY)); });
        });
    };
})(jQuery);
