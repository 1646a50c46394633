/*
 * Builds display strings for language lists. An extension method joins app language codes into
 * readable names. Two FormatLanguages overloads wrap each language in a background span of the
 * light accent colour and give separators a transparent background. The array overload builds its
 * text with a trailing separator, while the string overload splits text that is already joined.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Style;
using Java.Lang;
using System;

namespace HealthBooking.Droid.Support.Utils
{
    public static class StringUtils
    {
        /// <summary>
        /// A null array gives an empty string. A separator is added at every index after the first,
        /// even for null or empty entries, so three codes with an empty middle give name,
        /// separator, separator, name.
        /// </summary>
        public static string GetLinkedLanguage(this string[] input, string separator = " / ")
        {
            var output = string.Empty;

            if(input != null)
            {
                for(int i = 0; i < input.Length; i++)
                {
                    if (i > 0)
                    {
                        output += separator;
                    }

                    if (!string.IsNullOrEmpty(input[i]))
                    {
                        output += LangUtils.GetLanguageFromAppCode(input[i]);
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Each entry, including the last, is followed by the separator, so every span lies inside
        /// the text. Entries must be non-null because their Length is read.
        /// </summary>
        public static SpannableString FormatLanguages(Context context, string[] input, string separator)
        {
            string concatLang = string.Empty;

            for (int i = 0; i < input.Length; i++)
            {
                concatLang += input[i];
                concatLang += separator;
            }

            // Rebuilding the colour from its RGB components drops the resource's alpha, so the
            // highlight is fully opaque.
            var language_background_color = Color.Rgb(
              Color.GetRedComponent(ContextCompat.GetColor(context, Resource.Color.colorLightAccent)),
              Color.GetGreenComponent(ContextCompat.GetColor(context, Resource.Color.colorLightAccent)),
              Color.GetBlueComponent(ContextCompat.GetColor(context, Resource.Color.colorLightAccent))
            );

            SpannableString ss = new SpannableString(concatLang);
            int position = 0;
            for (int i = 0; i < input.Length; i++)
            {
                //Highlight
                ss.SetSpan(new BackgroundColorSpan(language_background_color), position, position + input[i].Length, SpanTypes.ExclusiveExclusive);
                position += input[i].Length;

                //Add space
                ss.SetSpan(new BackgroundColorSpan(Android.Graphics.Color.Transparent), position, position + separator.Length, SpanTypes.ExclusiveExclusive);
                position += separator.Length;
            }

            return ss;
        }

        public static SpannableString FormatLanguages(Context context, string languageText, string separator)
        {
            // Splits on the whole separator string. "EN / FR" with " / " gives EN and FR, with the
            // highlight at 0–2, transparent at 2–5, and highlight at 5–7.
            var languages = languageText.Split(separator);

            var language_background_color = Color.Rgb(
              Color.GetRedComponent(ContextCompat.GetColor(context, Resource.Color.colorLightAccent)),
              Color.GetGreenComponent(ContextCompat.GetColor(context, Resource.Color.colorLightAccent)),
              Color.GetBlueComponent(ContextCompat.GetColor(context, Resource.Color.colorLightAccent))
            );

            SpannableString ss = new SpannableString(languageText);
            int position = 0;
            for (int i = 0; i < languages.Length; i++)
            {
                //Highlight
                ss.SetSpan(new BackgroundColorSpan(language_background_color), position, position + languages[i].Length, SpanTypes.ExclusiveExclusive);
                position += languages[i].Length;

                //Add space
                if (i < languages.Length - 1)
                {
                    ss.SetSpan(new BackgroundColorSpan(Android.Graphics.Color.Transparent), position, position + separator.Length, SpanTypes.ExclusiveExclusive);
                    position += separator.Length;
                }
            }

            return ss;
        }
    }
}
