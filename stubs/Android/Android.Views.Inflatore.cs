// Stand-in of Mono.Android's layout inflation: a layout is Resources/layout/<name>.axml beside the
// app's assembly; each element is a stand-in widget (LinearLayout, TextView, ...) or a class of the
// app given by its full name, built with its (Context) constructor; <include layout="@layout/x"/>
// puts the views of layout x in its place.
using System;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Text.Method;
using Android.Widget;

namespace Android.Views
{
    internal static class Inflatore
    {
        /// <summary>The views of the layout with this id; the parent (if any) only gives the root its layout params.</summary>
        internal static View Crea(Context context, int layoutId, ViewGroup genitore)
        {
            var pacchetto = Pacchetto.Di(context);
            return Layout(context, pacchetto, pacchetto.Layout(layoutId), genitore);
        }

        static View Layout(Context context, Pacchetto pacchetto, string file, ViewGroup genitore)
        {
            var radice = XDocument.Load(file, LoadOptions.SetLineInfo).Root;
            return Vista(context, pacchetto, radice, genitore, System.IO.Path.GetFileName(file));
        }

        static View Vista(Context context, Pacchetto pacchetto, XElement elemento, ViewGroup genitore, string file)
        {
            if (elemento.Name.LocalName == "include")
            {
                var incluso = Layout(context, pacchetto, pacchetto.Layout(pacchetto.Risorsa("Layout", (string)elemento.Attribute("layout"))), genitore);
                var id = pacchetto.Attributo(elemento, "id");
                if (id != null)
                {
                    // Only the id of an include carries over in this stub; Android's
                    // LayoutInflater also applies the include's visibility and, when it gives both
                    // layout_width and layout_height, its layout params.
                    incluso.Id = pacchetto.Id(Pacchetto.NomeId(id));
                }
                return incluso;
            }
            var tipo = Tipo(context, elemento.Name.LocalName);
            if (tipo == null || !typeof(View).IsAssignableFrom(tipo) || tipo.IsAbstract)
            {
                throw new InvalidOperationException(file + " line " + ((System.Xml.IXmlLineInfo)elemento).LineNumber + ": Error inflating class " + elemento.Name.LocalName);
            }
            var vista = (View)Activator.CreateInstance(tipo, context);
            Attributi(vista, pacchetto, elemento, genitore);
            foreach (var figlio in elemento.Elements())
            {
                var gruppo = vista as ViewGroup;
                if (gruppo == null)
                {
                    throw new InvalidOperationException(file + ": " + elemento.Name.LocalName + " cannot hold " + figlio.Name.LocalName);
                }
                gruppo.AddView(Vista(context, pacchetto, figlio, gruppo, file));
            }
            return vista;
        }

        /// <summary>A plain name is a widget of the stand-in (Android.Widget, then Android.Views); a dotted one a class of the app.</summary>
        static Type Tipo(Context context, string nome)
        {
            if (nome.Contains("."))
            {
                return context.GetType().Assembly.GetType(nome) ?? typeof(View).Assembly.GetType(nome);
            }
            return typeof(View).Assembly.GetType("Android.Widget." + nome) ?? typeof(View).Assembly.GetType("Android.Views." + nome);
        }

        static void Attributi(View vista, Pacchetto pacchetto, XElement elemento, ViewGroup genitore)
        {
            Func<string, string> a = nome => pacchetto.Attributo(elemento, nome);

            var larghezza = Misura(a("layout_width"));
            var altezza = Misura(a("layout_height"));
            // With no parent the root still gets params here; Android's inflate with a null root
            // leaves them null.
            if (genitore is LinearLayout)
            {
                var peso = a("layout_weight");
                vista.LayoutParameters = new LinearLayout.LayoutParams(larghezza, altezza, peso == null ? 0 : float.Parse(peso, System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                vista.LayoutParameters = new ViewGroup.MarginLayoutParams(larghezza, altezza);
            }

            if (a("id") != null)
            {
                vista.Id = pacchetto.Id(Pacchetto.NomeId(a("id")));
            }
            if (a("visibility") != null)
            {
                vista.Visibility = a("visibility") == "gone" ? ViewStates.Gone : a("visibility") == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            }
            if (a("enabled") == "false")
            {
                vista.Enabled = false;
            }

            var testo = vista as TextView;
            if (testo != null && a("text") != null)
            {
                testo.Text = pacchetto.Valore(a("text"));
            }
            // textVisiblePassword also gets dots here; on Android that type leaves the text shown.
            if (testo != null && a("inputType") != null && a("inputType").Contains("Password"))
            {
                testo.TransformationMethod = PasswordTransformationMethod.Instance;
            }
            var spunta = vista as CompoundButton;
            if (spunta != null && a("checked") == "true")
            {
                spunta.Checked = true;
            }
            var lineare = vista as LinearLayout;
            if (lineare != null && a("orientation") != null)
            {
                lineare.Orientation = a("orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
            }
            var immagine = vista as ImageView;
            if (immagine != null && a("src") != null)
            {
                immagine.SetImageResource(pacchetto.Risorsa("Drawable", a("src")));
            }
            var barra = vista as ProgressBar;
            if (barra != null && a("max") != null)
            {
                barra.Max = int.Parse(a("max"));
            }
            if (barra != null && a("progress") != null)
            {
                barra.Progress = int.Parse(a("progress"));
            }
        }

        /// <summary>match_parent / fill_parent, wrap_content, or a number of dp, sp or px.</summary>
        static int Misura(string valore)
        {
            // A missing size gives WrapContent here; Android throws, asking for layout_width or
            // layout_height.
            if (valore == null || valore == "wrap_content")
            {
                return ViewGroup.LayoutParams.WrapContent;
            }
            if (valore == "match_parent" || valore == "fill_parent")
            {
                return ViewGroup.LayoutParams.MatchParent;
            }
            // The unit is dropped, so 48dp gives 48; Android scales dp by the density, 48dp giving
            // 144 pixels at Display's density 3.
            return (int)float.Parse(valore.TrimEnd('d', 'p', 's', 'x'), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
