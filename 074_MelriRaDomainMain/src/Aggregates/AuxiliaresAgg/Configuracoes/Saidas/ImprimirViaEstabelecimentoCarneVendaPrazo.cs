/*
 * Boleano setting whose valued constructor gives the base its flag and a label about printing the
 * establishment's copy on credit sales.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirViaEstabelecimentoCarneVendaPrazo : Boleano
    {
        public ImprimirViaEstabelecimentoCarneVendaPrazo(bool valor) : base(valor, "Imprimir via do estabelecimento (reconhecimento de dívida) na venda a prazo") { }

        /// <summary>
        /// In the parameterless constructor, base() runs first and then this instance goes to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public ImprimirViaEstabelecimentoCarneVendaPrazo() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
