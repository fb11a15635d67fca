/*
 * Builds the combined list of receivables and payables. Receivables are converted first and
 * payables second, and both use one counter: three receivables get ids 1 to 3 and the first
 * payable gets 4. Clients and suppliers are looked up in separate indexes, so each row's party
 * code is matched only against the matching role. Installment numbers of payables are rewritten
 * before conversion.
 */
using TalriBex.ServiceRalnora.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos
{
    public class PagarReceberLista
    {
        public PagarReceberLista()
        {
            PagamentosRecebimentos = new List<PagarReceber>();
        }

        public void AdicionarPagamentosRecebimentos(IEnumerable<Pagar> pagamentos, IEnumerable<Receber> recebimentos, IEnumerable<Pessoa> pessoas, IEnumerable<CentroCusto> centrosCustos, IEnumerable<PlanoConta> planosContas)
        {
            var id = 0;
            // People with a code of 0 or less are left out of the index, so rows pointing to them
            // resolve to IdPessoa 0.
            var pessoaClientes = pessoas.Where(p => p.CodigoCliente > 0).ToLookup(p => p.CodigoCliente);
            var pessoaFornecedores = pessoas.Where(p => p.CodigoFornecedor > 0).ToLookup(p => p.CodigoFornecedor);

            foreach (var recebimento in recebimentos)
            {
                PagarReceber pagarReceber = new(ref id);

                pagarReceber.SetarRecebimento(recebimento, pessoaClientes, planosContas.ToLookup(p => p.CodigoOriginal), centrosCustos.ToLookup(c => c.CodigoOriginal));
                PagamentosRecebimentos.Add(pagarReceber);
            }

            // Runs before the payables loop so that SetarPagamento copies the renumbered
            // Num_Parcela values.
            ValidarOrdensPagamentos(pagamentos);

            foreach (var pagamento in pagamentos)
            {
                PagarReceber pagarReceber = new(ref id);

                pagarReceber.SetarPagamento(pagamento, pessoaFornecedores, planosContas.ToLookup(p => p.CodigoOriginal), centrosCustos.ToLookup(c => c.CodigoOriginal));
                PagamentosRecebimentos.Add(pagarReceber);
            }
        }

        /// <summary>
        /// Renumbers installments per document in input order. For rows with Documento "A", "B",
        /// "A", the two "A" rows get 1 and 2 and the "B" row gets 1. Receivables are not
        /// renumbered.
        /// </summary>
        private void ValidarOrdensPagamentos(IEnumerable<Pagar> pagamentos)
        {
            foreach (var pagamento in pagamentos.GroupBy(p => p.Documento))
            {
                var ordem = 0;
                foreach (var pagar in pagamento)
                {
                    ordem++;

                    pagar.Num_Parcela = ordem;
                }
            }
        }

        public IList<PagarReceber> PagamentosRecebimentos { get; }
    }
}
