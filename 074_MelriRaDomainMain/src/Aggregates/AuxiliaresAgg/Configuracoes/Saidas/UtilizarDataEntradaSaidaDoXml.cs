/*
 * Boleano setting whose valued constructor gives the base its flag and the label "Utilizar data de
 * entrada/saída do XML".
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UtilizarDataEntradaSaidaDoXml : Boleano
    {
        public UtilizarDataEntradaSaidaDoXml(bool valor) : base(valor, "Utilizar data de entrada/saída do XML") { }

        /// <summary>
        /// Without a value, base() initializes the object, which is then passed to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public UtilizarDataEntradaSaidaDoXml() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
