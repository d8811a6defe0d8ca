/*
 * Builds an image-manipulation query string from nullable option properties. GetParameters
 * reflects over the public properties, skips any that are null, and writes each one as the short
 * key from _functions with the value's text. For example, Width 100 and Fit crop yield the pairs
 * w=100 and fit=crop, joined by &.
 */
using BelroVio.Sdk.Glide.Enums;
using System.Collections.Generic;
using System.Reflection;

namespace BelroVio.Sdk.Glide
{
    public class GlideOptions
    {
        /// <summary>
        /// Maps property names to query keys. Every public property needs an entry here, or the
        /// lookup in GetParameters throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> _functions = new Dictionary<string, string>
        {
           {"Crop", "crop"},
           {"Width", "w"},
           {"Height", "h"},
           {"Fit", "fit"},
           {"Brightness", "bri"},
           {"Contrast", "con"},
           {"Gamma", "gam"},
           {"Sharpen", "sharp"},
           {"Blur", "blur"},
           {"Pixelate", "pixel"},
           {"Filter", "filt"},
           {"Quality", "q"},
           {"Format", "fm"}
        };
        private Crop? _crop;
        private int? _width;
        private int? _height;
        private Fit? _fit;
        private int? _brightness;
        private int? _contrast;
        private int? _gamma;
        private int? _sharpen;
        private int? _blur;
        private int? _pixelate;
        private Filter? _filter;
        private int? _quality;
        private Format? _format;

        #region Properties
        public Crop? Crop { get => _crop; set => _crop = value; }
        public int? Width { get => _width; set => _width = value; }
        public int? Height { get => _height; set => _height = value; }
        public Fit? Fit { get => _fit; set => _fit = value; }
        public int? Brightness { get => _brightness; set => _brightness = value; }
        public int? Contrast { get => _contrast; set => _contrast = value; }
        public int? Gamma { get => _gamma; set => _gamma = value; }
        public int? Sharpen { get => _sharpen; set => _sharpen = value; }
        public int? Blur { get => _blur; set => _blur = value; }
        public int? Pixelate { get => _pixelate; set => _pixelate = value; }
        public Filter? Filter { get => _filter; set => _filter = value; }
        public int? Quality { get => _quality; set => _quality = value; }
        public Format? Format { get => _format; set => _format = value; }
        #endregion

        public string GetParameters()
        {
            var propertyInfos = typeof(GlideOptions).GetProperties();
            var resultList = new List<string>();

            foreach (var propertyInfo in propertyInfos)
            {

                // The property types are nullable, so null means unset and is skipped; a value of
                // 0 is still written, for example w=0.
                var propertyValue = propertyInfo.GetValue(this);
                if (propertyValue == null)
                    continue;

                // Enums are written by their member name, for example Fit.crop as crop, and ints
                // as plain digits.
                resultList.Add(_functions[propertyInfo.Name] + "=" + propertyValue);
            }

            // With no options set, the result is a lone "?".
            return "?" + string.Join("&", resultList.ToArray());
        }
    }
}
