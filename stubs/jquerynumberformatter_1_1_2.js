/* Stand-in for the jQuery number formatter plugin 1.1.2 (no registry serves it): only format, parse and ForceNumericOnly,
   written from the calls of jQueryScriptManager's number script. */
(function ($) {
    var locales = { es: { group: '.', decimal: ',' }, gb: { group: ',', decimal: '.' } };

    function localeOf(options) {
        return locales[options.locale] || locales.gb;
    }

    function textOf(element) {
        return $(element).is(':input') ? $(element).val() : $(element).text();
    }

    function setText(element, text) {
        if ($(element).is(':input')) $(element).val(text); else $(element).text(text);
    }

    // The number that a shown text stands for: group separators and symbols dropped, NaN when there are no digits.
    function toNumber(text, options) {
        var locale = localeOf(options);
        text = text.split(locale.group).join('').split(locale.decimal).join('.').replace(/[^0-9.\-]/g, '');
        return /[0-9]/.test(text) ? parseFloat(text) : NaN;
    }

    // "€ #,###.##": the text before and after the digits, the grouping, and the least and most decimals.
    function pattern(format) {
        var core = format.replace(/^-/, ''), first = core.search(/[#0.,]/), last = -1, i;
        for (i = core.length - 1; i >= 0; i--) if ('#0.,'.indexOf(core.charAt(i)) >= 0) { last = i; break; }
        if (first < 0) return { prefix: core, suffix: '', grouping: false, minDecimals: 0, maxDecimals: 0 };
        var digits = core.substring(first, last + 1), point = digits.indexOf('.');
        var decimals = point < 0 ? '' : digits.substring(point + 1);
        return {
            prefix: core.substring(0, first), suffix: core.substring(last + 1), grouping: digits.indexOf(',') >= 0,
            minDecimals: decimals.replace(/#/g, '').length, maxDecimals: decimals.length
        };
    }

    function toText(number, options) {
        var locale = localeOf(options), p = pattern(options.format || '');
        var fixed = Math.abs(number).toFixed(p.maxDecimals).split('.');
        var whole = fixed[0], fraction = (fixed[1] || '').replace(/0+$/, '');
        while (fraction.length < p.minDecimals) fraction += '0';
        if (p.grouping) whole = whole.replace(/\B(?=(\d{3})+(?!\d))/g, locale.group);
        return p.prefix + (number < 0 ? '-' : '') + whole + (fraction ? locale.decimal + fraction : '') + p.suffix;
    }

    $.fn.format = function (options) {
        return this.each(function () {
            var number = toNumber(textOf(this), options);
            setText(this, isNaN(number) ? '' : toText(number, options));
        });
    };

    // Shows the bare number for editing: no symbol and no grouping, with the locale's decimal separator.
    $.fn.parse = function (options) {
        var locale = localeOf(options);
        return this.each(function () {
            var number = toNumber(textOf(this), options);
            setText(this, isNaN(number) ? '' : String(number).replace('.', locale.decimal));
        });
    };

    // Lets only digits, one decimal separator and, where allowed, a leading minus be typed. A later call changes the options.
    $.fn.ForceNumericOnly = function (options) {
        return this.each(function () {
            var bound = $(this).data('numericOnly');
            $(this).data('numericOnly', options);
            if (bound) return;
            $(this).on('keypress', function (e) {
                var settings = $(this).data('numericOnly'), key = String.fromCharCode(e.which), value = $(this).val();
                if (e.which === 0 || e.which === 8 || e.which === 13 || e.ctrlKey || e.metaKey) return;
                if (/[0-9]/.test(key)) return;
                if (key === settings.decimalSeparator && value.indexOf(key) < 0) return;
                if (key === '-' && settings.allowNegatives && this.selectionStart === 0 && value.indexOf('-') < 0) return;
                e.preventDefault();
            });
        });
    };
})(jQuery);
