/*
 * Builds one combined list of instalments: receivables first, then payables, all numbered from a
 * single id counter. Before each group is mapped, its validation step rewrites every row's
 * Documento by stripping an instalment suffix. It then numbers the instalments that share a base
 * document. People are indexed twice, by client id and by supplier id, and ids of zero are left
 * out, so each source type resolves only against its own kind.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.ServiceNordetra.Objects.Pessoas;

namespace TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos
{
    public class PagarReceberLista
    {
        public PagarReceberLista()
        {
            PagamentosRecebimentos = new List<PagarReceber>();
        }

        public void AdicionarPagamentosRecebimentos(IEnumerable<Tb_Conta_Pagar> pagamentos, IEnumerable<Tb_Conta_Receber> recebimentos, IEnumerable<Pessoa> pessoas, IEnumerable<PlanoConta> planosContas)
        {
            var id = 0;
            var pessoasClientes = pessoas.Where(p => p.IdCliente > 0).ToLookup(p => p.IdCliente);
            var pessoasFornecedores = pessoas.Where(p => p.IdFornecedor > 0).ToLookup(p => p.IdFornecedor);
            // This must run before the loop, because SetarRecebimento reads the Documento and
            // Ordem it rewrites. The changes persist only if recebimentos yields the same objects
            // on every enumeration, as a list does.
            ValidarRecebimentos(recebimentos);
            foreach (var recebimento in recebimentos)
            {
                var pagarReceber = new PagarReceber(ref id);
                pagarReceber.SetarRecebimento(recebimento, pessoasClientes, planosContas.ToLookup(p => p.IdOriginal));
                PagamentosRecebimentos.Add(pagarReceber);
            }
            ValidarPagamentos(pagamentos);
            // The counter carries over, so with 3 receivables the first payable gets id 4.
            foreach (var pagamento in pagamentos)
            {
                var pagarReceber = new PagarReceber(ref id);
                pagarReceber.SetarPagamento(pagamento, pessoasFornecedores);
                PagamentosRecebimentos.Add(pagarReceber);
            }
        }

        /// <summary>
        /// GroupBy runs when the outer foreach starts. Its key selector both computes the key and
        /// overwrites Documento, and Documento must be non-empty because Last() is called on it.
        /// </summary>
        private void ValidarPagamentos(IEnumerable<Tb_Conta_Pagar> pagamentos)
        {
            var parcelasPagar = pagamentos.GroupBy(p =>
                {
                    // A trailing letter is dropped ("120B" becomes "120"). Otherwise, when the
                    // length exceeds 3 and the last three characters start with "-", those three
                    // are dropped ("120-02" becomes "120"). Anything else is kept as is.
                    p.Documento = char.IsLetter(p.Documento.Last()) ? p.Documento.Remove(p.Documento.Length - 1, 1) :
                    p.Documento.Length > 3 && p.Documento.Substring(p.Documento.Length - 3, 3).StartsWith("-") ? p.Documento.Remove(p.Documento.Length - 3, 3) :
                        p.Documento;
                    return p.Documento;
                });
            foreach (var parcelas in parcelasPagar)
            {
                var ordem = 0;
                // GroupBy keeps the input order inside each group, so "55A", "70", "55B" give
                // Ordem 1 and 2 to the two "55" rows and Ordem 1 to "70".
                foreach (var parcela in parcelas)
                {
                    ordem++;
                    parcela.Ordem = ordem;
                }
            }
        }

        /// <summary>
        /// Same normalization and numbering as for payables, applied to receivables.
        /// </summary>
        private void ValidarRecebimentos(IEnumerable<Tb_Conta_Receber> recebimentos)
        {
            var parcelasReceber = recebimentos.GroupBy(p =>
            {
                p.Documento = char.IsLetter(p.Documento.Last()) ? p.Documento.Remove(p.Documento.Length - 1, 1) :
                   p.Documento.Length > 3 && p.Documento.Substring(p.Documento.Length - 3, 3).StartsWith("-") ? p.Documento.Remove(p.Documento.Length - 3, 3) :
                    p.Documento;
                return p.Documento;
            });
            foreach (var parcelas in parcelasReceber)
            {
                var ordem = 0;
                foreach (var parcela in parcelas)
                {
                    ordem++;
                    parcela.Ordem = ordem;
                }
            }
        }

        public IList<PagarReceber> PagamentosRecebimentos { get; }
    }
}
