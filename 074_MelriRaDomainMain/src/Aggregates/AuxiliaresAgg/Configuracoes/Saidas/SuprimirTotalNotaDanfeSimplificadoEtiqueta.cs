/*
 * Boleano setting that passes its flag to the base with a label about hiding the note total on the
 * printed simplified label-style Danfe.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SuprimirTotalNotaDanfeSimplificadoEtiqueta : Boleano
    {
        public SuprimirTotalNotaDanfeSimplificadoEtiqueta(bool valor) : base(valor, "Suprimir o valor total da nota no impresso do Danfe Simplificado - Etiqueta") { }

        /// <summary>
        /// The no-value constructor lets base() run, then passes this object to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public SuprimirTotalNotaDanfeSimplificadoEtiqueta() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
