// Stand-in of Mono.Android's Android.Content.Res namespace. The app's resources are files beside
// its assembly (Resources/layout/*.axml, Resources/values/Strings.xml, Resources/drawable/*.png,
// Resources/menu/*.xml, AndroidManifest.xml); a resource id is named by the field with that value
// in the app's generated class TELVIDEX.Android.Ubase.UI.Resource (Resource.Layout, .String, ...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics.Drawables;
using Android.Widget;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        readonly Pacchetto pacchetto;

        internal Resources(Pacchetto pacchetto)
        {
            this.pacchetto = pacchetto;
        }

        public string GetString(int id)
        {
            return pacchetto.Stringa(id);
        }

        /// <summary>The drawable, whose file Resources/drawable/&lt;name&gt;.png must exist.</summary>
        public Drawable GetDrawable(int id)
        {
            // The drawable carries only the resource name and no image, whereas Android decodes
            // the file into a drawable that can be drawn.
            return new DrawableRisorsa(pacchetto.Drawable(id));
        }

        /// <summary>"[package:]type/name": the value of Resource.&lt;Type&gt;.name, or 0 when there is none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // The package, whether it comes from a "package:" prefix or from defPackage, is
            // ignored here, so the name is looked up in this app's Resource class only, while
            // Android searches the named package.
            var nome = name.Substring(name.IndexOf(':') + 1);
            var tipo = defType;
            var barra = nome.IndexOf('/');
            if (barra >= 0)
            {
                tipo = nome.Substring(0, barra);
                nome = nome.Substring(barra + 1);
            }
            if (string.IsNullOrEmpty(tipo))
            {
                return 0;
            }
            return pacchetto.ValoreDi(char.ToUpperInvariant(tipo[0]) + tipo.Substring(1), nome) ?? 0;
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message)
                : base(message)
            {
            }
        }
    }

    internal sealed class DrawableRisorsa : Drawable
    {
        internal DrawableRisorsa(string nome)
        {
            Nome = nome;
        }

        internal string Nome { get; private set; }
    }

    /// <summary>One app: its assembly's folder, its Resource class, its strings and its manifest.</summary>
    internal sealed class Pacchetto
    {
        internal const string Android = "http://schemas.android.com/apk/res/android";
        const string ClasseResource = "TELVIDEX.Android.Ubase.UI.Resource";

        static readonly Dictionary<Assembly, Pacchetto> noti = new Dictionary<Assembly, Pacchetto>();

        readonly Assembly assembly;
        readonly string cartella;
        Dictionary<string, string> testi;
        XDocument manifest;

        Pacchetto(Assembly assembly)
        {
            this.assembly = assembly;
            cartella = Path.GetDirectoryName(assembly.Location);
        }

        /// <summary>The app that a context (an activity of the app) belongs to.</summary>
        internal static Pacchetto Di(object contesto)
        {
            return Di(contesto.GetType().Assembly);
        }

        internal static Pacchetto Di(Assembly assembly)
        {
            lock (noti)
            {
                Pacchetto pacchetto;
                if (!noti.TryGetValue(assembly, out pacchetto))
                {
                    pacchetto = new Pacchetto(assembly);
                    noti[assembly] = pacchetto;
                }
                return pacchetto;
            }
        }

        internal static void DimenticaTutti()
        {
            lock (noti)
            {
                noti.Clear();
            }
        }

        internal XDocument Manifest
        {
            get
            {
                if (manifest == null)
                {
                    manifest = XDocument.Load(Path.Combine(cartella, "AndroidManifest.xml"));
                }
                return manifest;
            }
        }

        internal string Nome
        {
            get { return (string)Manifest.Root.Attribute("package"); }
        }

        internal string Attributo(XElement elemento, string nome)
        {
            return (string)elemento.Attribute(XName.Get(nome, Android));
        }

        Type Classe(string nome)
        {
            var resource = assembly.GetType(ClasseResource);
            if (resource == null)
            {
                throw new Resources.NotFoundException("No class " + ClasseResource + " in " + assembly.GetName().Name);
            }
            return resource.GetNestedType(nome);
        }

        IEnumerable<FieldInfo> Campi(string classe)
        {
            var tipo = Classe(classe);
            return tipo == null
                ? Enumerable.Empty<FieldInfo>()
                : tipo.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int));
        }

        /// <summary>The name of the field of Resource.&lt;classe&gt; with this value, or null.</summary>
        internal string NomeDi(string classe, int valore)
        {
            var campo = Campi(classe).FirstOrDefault(f => (int)f.GetValue(null) == valore);
            return campo == null ? null : campo.Name;
        }

        internal int? ValoreDi(string classe, string nome)
        {
            var campo = Campi(classe).FirstOrDefault(f => f.Name == nome);
            return campo == null ? (int?)null : (int)campo.GetValue(null);
        }

        string NomeRisorsa(string classe, int valore)
        {
            var nome = NomeDi(classe, valore);
            if (nome == null)
            {
                throw new Resources.NotFoundException(classe + " resource ID #0x" + valore.ToString("x"));
            }
            return nome;
        }

        /// <summary>Resources/&lt;tipo&gt;/&lt;nome&gt;&lt;estensione&gt; (the name's case aside), which must exist.</summary>
        string File(string tipo, string nome, string estensione)
        {
            var cartellaTipo = Path.Combine(cartella, "Resources", tipo);
            var file = Directory.Exists(cartellaTipo)
                ? Directory.GetFiles(cartellaTipo).FirstOrDefault(f => string.Equals(Path.GetFileName(f), nome + estensione, StringComparison.OrdinalIgnoreCase))
                : null;
            if (file == null)
            {
                throw new Resources.NotFoundException("Resources/" + tipo + "/" + nome + estensione + " not found beside " + assembly.GetName().Name);
            }
            return file;
        }

        internal int Id(string nome)
        {
            var valore = ValoreDi("Id", nome);
            if (valore == null)
            {
                throw new Resources.NotFoundException("No resource Resource.Id." + nome);
            }
            return valore.Value;
        }

        /// <summary>The value of "@type/name" in Resource.&lt;classe&gt;, which must be there.</summary>
        internal int Risorsa(string classe, string riferimento)
        {
            var nome = riferimento == null ? "" : NomeId(riferimento);
            var valore = ValoreDi(classe, nome);
            if (valore == null)
            {
                throw new Resources.NotFoundException("No resource Resource." + classe + "." + nome);
            }
            return valore.Value;
        }

        internal string Layout(int id)
        {
            return File("layout", NomeRisorsa("Layout", id), ".axml");
        }

        /// <summary>The name of a drawable whose png exists.</summary>
        internal string Drawable(int id)
        {
            var nome = NomeRisorsa("Drawable", id);
            File("drawable", nome, ".png");
            return nome;
        }

        internal string Stringa(int id)
        {
            return Testo(NomeRisorsa("String", id));
        }

        /// <summary>The text of &lt;string name="nome"&gt; in Resources/values/Strings.xml.</summary>
        internal string Testo(string nome)
        {
            lock (this)
            {
                if (testi == null)
                {
                    testi = new Dictionary<string, string>();
                    foreach (var s in XDocument.Load(File("values", "Strings", ".xml")).Root.Elements("string"))
                    {
                        testi[(string)s.Attribute("name")] = Sbroglia(s.Value);
                    }
                }
            }
            string testo;
            if (!testi.TryGetValue(nome, out testo))
            {
                throw new Resources.NotFoundException("No string '" + nome + "' in Resources/values/Strings.xml");
            }
            return testo;
        }

        /// <summary>A value as a layout or menu holds it: "@string/x" is the string x, anything else itself.</summary>
        internal string Valore(string valore)
        {
            return valore != null && valore.StartsWith("@string/") ? Testo(valore.Substring(8)) : valore;
        }

        /// <summary>The items of Resources/menu/&lt;name&gt;.xml.</summary>
        internal List<VoceMenu> Menu(int id)
        {
            // Every item in the file is read, including items inside submenus, into one flat list,
            // and only id, title and visible are used, whereas Android builds submenus and also
            // applies attributes such as enabled or icon.
            var doc = XDocument.Load(File("menu", NomeRisorsa("Menu", id), ".xml"));
            var voci = new List<VoceMenu>();
            foreach (var item in doc.Root.Descendants("item"))
            {
                var voce = new VoceMenu(Id(NomeId(Attributo(item, "id"))), Valore(Attributo(item, "title")) ?? "");
                voce.SetVisible(Attributo(item, "visible") != "false");
                voci.Add(voce);
            }
            return voci;
        }

        /// <summary>"@+id/x" or "@id/x" gives x.</summary>
        internal static string NomeId(string valore)
        {
            return valore.Substring(valore.IndexOf('/') + 1);
        }

        /// <summary>Android's escapes in a string resource: \n, \t, \', \", \\ and \@.</summary>
        static string Sbroglia(string grezzo)
        {
            var testo = grezzo.Trim();
            if (testo.Length >= 2 && testo[0] == '"' && testo[testo.Length - 1] == '"')
            {
                testo = testo.Substring(1, testo.Length - 2);
            }
            var risultato = new System.Text.StringBuilder();
            for (int i = 0; i < testo.Length; i++)
            {
                if (testo[i] == '\\' && i + 1 < testo.Length)
                {
                    i++;
                    risultato.Append(testo[i] == 'n' ? '\n' : testo[i] == 't' ? '\t' : testo[i]);
                }
                else
                {
                    risultato.Append(testo[i]);
                }
            }
            return risultato.ToString();
        }
    }
}
