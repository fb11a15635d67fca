/*
 * Wraps a Conta for display, passing its Id and Descricao through. ComConta returns a new wrapper
 * and leaves the current one untouched.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ContaViewModel
    {
        public ContaViewModel()
        {
        }

        public ContaViewModel(Conta conta)
        {
            Conta = conta;
        }

        /// <summary>
        /// Both pass-throughs throw while Conta is null, which is the state after Criar or the
        /// parameterless constructor.
        /// </summary>
        public ObjectId Id => Conta.Id;
        public string Descricao => Conta.Descricao;

        public Conta Conta { get; protected set; }

        public static ContaViewModel Criar()
        {
            return new ContaViewModel();
        }

        public ContaViewModel ComConta(Conta conta)
        {
            return new ContaViewModel(conta);
        }
    }
}
