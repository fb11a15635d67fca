/*
 * Boleano setting whose valued constructor sends the flag to the base with a label about asking to
 * choose between NFS-e and a manual note when billing services.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SolicitarOndeFaturarServicosDavOs : Boleano
    {
        public SolicitarOndeFaturarServicosDavOs(bool valor) : base(valor, "Solicitar alteração entre NFS-e e Nota Manual no faturamento de serviço") { }

        /// <summary>
        /// Parameterless construction runs base() and then hands this object to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public SolicitarOndeFaturarServicosDavOs() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
