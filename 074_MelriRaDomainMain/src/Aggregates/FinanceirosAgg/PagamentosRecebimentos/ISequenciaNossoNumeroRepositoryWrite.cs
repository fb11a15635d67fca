/*
 * Write repository for SequenciaNossoNumero counters, with calls to advance, read and reset a
 * counter addressed by an account reference string.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    using Contas;
    using Infrastructure.Data.Core.Interfaces;

    public interface ISequenciaNossoNumeroRepositoryWrite :
        IRepositoryBaseWrite<SequenciaNossoNumero>
    {
        /// <summary>
        /// Takes an IAgenciaBoleto and a quantity rather than a reference string, and returns a
        /// long.
        /// </summary>
        long Proximo(IAgenciaBoleto conta, int quantidade);

        long ObterContadorAtualNossoNumero(string contaReferencia);

        void ZerarContador(string contaReferencia);
    }
}
