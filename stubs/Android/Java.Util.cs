// Stand-in of Mono.Android's Java.Util namespace. The device's language is $LANG's first two
// letters (en when it has none).
using System;

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        Locale(string language)
        {
            Language = language;
        }

        public static Locale Default
        {
            get
            {
                var lang = System.Environment.GetEnvironmentVariable("LANG") ?? "";
                var lingua = lang.Length >= 2 && char.IsLetter(lang[0]) && char.IsLetter(lang[1]) ? lang.Substring(0, 2).ToLowerInvariant() : "en";
                return new Locale(lingua == "c" ? "en" : lingua);
            }
        }

        public string Language { get; private set; }
    }

    public sealed class UUID : Java.Lang.Object
    {
        readonly Guid valore;

        UUID(Guid valore)
        {
            this.valore = valore;
        }

        public static UUID FromString(string uuid)
        {
            // Bad input throws FormatException here, where Java's fromString throws
            // IllegalArgumentException.
            return new UUID(Guid.Parse(uuid));
        }

        public override string ToString()
        {
            return valore.ToString();
        }
    }
}
