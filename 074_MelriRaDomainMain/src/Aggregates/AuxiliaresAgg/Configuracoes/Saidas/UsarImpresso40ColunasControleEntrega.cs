/*
 * Boleano setting whose valued constructor forwards the flag to the base with a label about
 * 40-column printing for the delivery control module.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UsarImpresso40ColunasControleEntrega : Boleano
    {
        public UsarImpresso40ColunasControleEntrega(bool valor) : base(valor, "Usar impresso 40 colunas para o módulo 'Controle de entregas'") { }

        /// <summary>
        /// Parameterless construction runs base() and then hands this instance to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public UsarImpresso40ColunasControleEntrega() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
