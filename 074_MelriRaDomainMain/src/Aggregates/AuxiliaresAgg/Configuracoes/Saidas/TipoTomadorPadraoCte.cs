/*
 * Texto setting whose string constructor forwards the value and the label "Tipo do tomador padrão"
 * to the base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class TipoTomadorPadraoCte : Texto
    {
        public TipoTomadorPadraoCte(string valor) : base(valor, "Tipo do tomador padrão") { }

        /// <summary>
        /// In the parameterless form, base() runs first and then this instance goes to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public TipoTomadorPadraoCte() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
