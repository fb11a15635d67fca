/*
 * Converts payable and receivable rows into one list of PagarReceber records. Rows are grouped per
 * document (number, counterparty, model, series, sub-series), then sorted by Ordem, renumbered
 * from 1, and converted. Receivables are handled before payables, and one counter is shared by
 * both, so payable codes continue after the receivable ones. Customer codes resolve receivable
 * counterparties, supplier codes resolve payable ones, and seller codes serve both. A row that
 * fails to convert is logged and skipped, so the list can hold fewer records than the input.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Financeiro
{
    public class PagarReceberLista
    {
        public IList<PagarReceber> PagamentosRecebimentos { get; }

        public PagarReceberLista()
        {
            PagamentosRecebimentos = new List<PagarReceber>();
        }

        public void AdicionarPagamentosRecebimentos(IEnumerable<Pagar> pagamentos, IEnumerable<Receber> recebimentos, IEnumerable<Pessoa> pessoas)
        {
            var codigo = 0;

            // People without the relevant code are left out, so empty keys never match anyone.
            var pessoasPcrLookup = pessoas.Where(p => p.CodigoCliente.IsNotNullOrEmpty()).ToLookup(p => p.CodigoCliente);
            var pessoasPplLookup = pessoas.Where(p => p.CodigoFornecedor.IsNotNullOrEmpty()).ToLookup(p => p.CodigoFornecedor);
            var vendedoresLookup = pessoas.Where(p => p.CodigoVendedor.IsNotNullOrEmpty()).ToLookup(p => p.CodigoVendedor);

            // The anonymous-type key compares by value, so rows agree only when all five fields
            // are equal.
            foreach (var recebimentosPorDocumento in recebimentos.GroupBy(recebimento => new { recebimento.Numero, recebimento.Cli_For, recebimento.Modelo, recebimento.Serie, recebimento.SubSerie }))
            {
                // Ordem is a string, so the sort is textual: "10" comes before "2". The query is
                // deferred, so ValidarOrdens and GerarPagamentoRecebimento each enumerate and sort
                // it anew, and the second sort sees the renumbered Ordem values.
                var recebimentosOrdenados = recebimentosPorDocumento.OrderBy(pagamento => pagamento.Ordem).Select(pagamento => pagamento);

                // Must run before generation, because SetarPagamentoRecebimento converts Ordem
                // with ToInt.
                ValidarOrdens(recebimentosOrdenados);
                GerarPagamentoRecebimento(recebimentosOrdenados, ref codigo, pessoasPcrLookup, vendedoresLookup, TipoPagarReceber.Receber);
            }

            foreach (var pagamentosPorDocumento in pagamentos.GroupBy(pagamento => new { pagamento.Numero, pagamento.Cli_For, pagamento.Modelo, pagamento.Serie, pagamento.SubSerie }))
            {
                var pagamentosOrdenados = pagamentosPorDocumento.OrderBy(pagamento => pagamento.Ordem).Select(pagamento => pagamento);

                ValidarOrdens(pagamentosOrdenados);
                GerarPagamentoRecebimento(pagamentosOrdenados, ref codigo, pessoasPplLookup, vendedoresLookup, TipoPagarReceber.Pagar);
            }
        }

        /// <summary>
        /// Converts each row in the order given and appends it to PagamentosRecebimentos, advancing
        /// the shared counter through SetarPagamentoRecebimento.
        /// </summary>
        private void GerarPagamentoRecebimento(IEnumerable<PagarReceberBase> pagamentosRecebimentosBase, ref int codigo, ILookup<string, Pessoa> pessoas, ILookup<string, Pessoa> vendedores, TipoPagarReceber tipoPagarReceber)
        {
            foreach (var pagarReceberBase in pagamentosRecebimentosBase)
            {
                try
                {
                    var pagamentoRecebimento = new PagarReceber();
                    pagamentoRecebimento.SetarPagamentoRecebimento(ref codigo, tipoPagarReceber, pagarReceberBase, pessoas, vendedores);
                    PagamentosRecebimentos.Add(pagamentoRecebimento);
                }
                catch (System.Exception e)
                {
                    // The failing row is logged and processing continues. Since the counter was
                    // already incremented, the code it took is not reused.
                    ErrorInfo.AdicionarLog(nameof(PagarReceber), e.Message, pagarReceberBase);
                }
            }
        }

        /// <summary>
        /// Overwrites Ordem on the caller's rows in place with 1, 2, 3 in enumeration order. For
        /// example, orders "3", "7", "12" sort as "12", "3", "7" and become "1", "2", "3".
        /// </summary>
        private void ValidarOrdens(IEnumerable<PagarReceberBase> pagamentosRecebimentos)
        {
            var contador = 0;

            foreach (var pagarReceberBase in pagamentosRecebimentos)
            {
                contador++;
                pagarReceberBase.Ordem = contador.ToString();
            }
        }

    }
}
