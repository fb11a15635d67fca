/*
 * Boleano setting whose valued constructor hands the flag to the base, with a display label about
 * opening the NFC-e, SAT, MF-e and sales-record search.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class CarregarQuantidadeRegistrosBuscaMovimentacao : Boleano
    {
        public CarregarQuantidadeRegistrosBuscaMovimentacao(bool valor) : base(valor, "Registros na abertura da busca de NFC-e, SAT, MF-e e Registro de venda") { }

        /// <summary>
        /// Without a value, base() initializes the object before it is given to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public CarregarQuantidadeRegistrosBuscaMovimentacao() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
