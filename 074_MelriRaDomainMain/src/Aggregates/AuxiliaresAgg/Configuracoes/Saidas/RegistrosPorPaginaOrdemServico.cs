/*
 * ComboBox setting with only a parameterless constructor, which runs base() and then passes itself
 * to PopularTodasOrganizacoes.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class RegistrosPorPaginaOrdemServico : ComboBox
    {
        public RegistrosPorPaginaOrdemServico() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
