/*
 * Supplies the fixed catalogue of board types that can be chosen, each pairing a readable name
 * with a TipoMappatura value and a category text. The list is built on the first read and the same
 * list is returned after that. It holds four CLONIX entries and two RTD entries.
 */
namespace TELVIDEX.Ubase.Manager
{
    public class EElinkManager
    {
        static System.Collections.Generic.List<TipoScheda> tipologie = null;
        /// <summary>
        /// Entries come back in the order they were added: the four Clonix sizes in ascending
        /// order, then the two RTD sizes.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<TipoScheda> Tipologie
        {
            get
            {
                // No member sets the field back to null, so later reads skip this block and return
                // the existing list.
                if (tipologie == null)
                {
                    tipologie = new System.Collections.Generic.List<TipoScheda>();

                    tipologie.Add(new TipoScheda()
                    {
                        Nome = "Clonix 64",
                        Tipo = TELVIDEX.Ubase.Entita.TipoMappatura.Clonix64,
                        Categoria = "CLONIX"
                    });
                    tipologie.Add(new TipoScheda()
                    {
                        Nome = "Clonix 128",
                        Tipo = TELVIDEX.Ubase.Entita.TipoMappatura.Clonix128,
                        Categoria = "CLONIX"
                    });
                    tipologie.Add(new TipoScheda()
                    {
                        Nome = "Clonix 512",
                        Tipo = TELVIDEX.Ubase.Entita.TipoMappatura.Clonix512,
                        Categoria = "CLONIX"
                    });
                    tipologie.Add(new TipoScheda()
                    {
                        Nome = "Clonix 2048",
                        Tipo = TELVIDEX.Ubase.Entita.TipoMappatura.Clonix2048,
                        Categoria = "CLONIX"
                    });
                    tipologie.Add(new TipoScheda()
                    {
                        Nome = "RTD 512",
                        Tipo = TELVIDEX.Ubase.Entita.TipoMappatura.RTD512,
                        Categoria = "RTD"
                    });
                    tipologie.Add(new TipoScheda()
                    {
                        Nome = "RTD 2048",
                        Tipo = TELVIDEX.Ubase.Entita.TipoMappatura.RTD2048,
                        Categoria = "RTD"
                    });
                }
                return tipologie;
            }
        }

        /// <summary>
        /// One catalogue entry. Nome holds the readable name such as "Clonix 128", Categoria the
        /// family text, and Tipo the mapping value.
        /// </summary>
        public class TipoScheda
        {
            public TELVIDEX.Ubase.Entita.TipoMappatura Tipo { get; set; }

            public string Categoria { get; set; }
            public string Nome { get; set; }
        }
    }
}
