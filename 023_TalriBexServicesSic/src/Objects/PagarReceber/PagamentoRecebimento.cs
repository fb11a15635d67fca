/*
 * Turns financial installments into numbered payable and receivable entries.
 * PagarReceberLista.AdicionarPagamentosRecebimentos walks the receivables and then the payables.
 * It creates a PagarReceber for each one and fills it with SetarRecebimento or SetarPagamento,
 * which look up the person and the account in the lists passed in. One counter passed by reference
 * through the PagarReceber constructor gives every entry of one call a distinct Id, and the
 * numbering carries on from the receivables into the payables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.ServicesSic.Objects.Pessoas;

namespace TalriBex.ServicesSic.Objects.PagarReceber
{
    public class PagarReceber
    {
        #region [ Construtores ]

        /// <summary>
        /// Increments the caller's counter before storing it, so a counter starting at 0 yields Ids
        /// 1, 2, 3 in creation order; the same variable must be passed to every construction for
        /// the Ids to stay distinct.
        /// </summary>
        public PagarReceber(ref int id)
        {
            id = id + 1;
            Id = id;
        }

        public void SetarRecebimento(Parcela receber, IEnumerable<Pessoa> pessoas, IEnumerable<Conta> contas)
        {
            Numero = receber.Crm_nrdoc;
            Recebimento = true;
            // Settled once the amount received reaches the installment value: 100 received on 100
            // is settled, 99.99 received on 100 is not.
            Quitado = receber.Crm_valorreceb >= receber.Crm_valor;
            // Convert.ToInt32 returns 0 for a null installment number and throws FormatException
            // for non-numeric text.
            Ordem = Convert.ToInt32(receber.Crm_parcela);
            // Yields 0 when no person in the given list has the installment's Cli_idinterno;
            // because the caller passes only clients, a receivable belonging to a non-client
            // person also gets 0.
            IdPessoa = pessoas.FirstOrDefault(pessoa => pessoa.Cli_idinterno == receber.Cli_idinterno)?.Cli_idinterno ?? 0;
            Descricao = $"Parcela gerado pelo sistema N°-{Numero}";
            Emissao = receber.Crm_dtdoc;
            Valor = receber.Crm_valor;
            Vencimento = receber.Crm_dtvencto;
            PagamentoRecebimento = receber.Crm_dtrecebto;
            ValorPagamentoRecebimento = receber.Crm_valorreceb;
            // Receivables always get plan code 1, while SetarPagamento uses 2.
            CodigoPlanoConta = 1;
            // Null when no account has the installment's Bca_codigo; the comparison is exact and
            // case-sensitive.
            Conta = contas.FirstOrDefault(conta => conta.Bca_codigo == receber.Bca_codigo);
        }

        /// <summary>
        /// Mirrors SetarRecebimento field by field, differing only in Recebimento being false and
        /// plan code 2, and it is given the supplier list instead of the client list.
        /// </summary>
        public void SetarPagamento(Parcela pagar, IEnumerable<Pessoa> pessoas, IEnumerable<Conta> contas)
        {
            Numero = pagar.Crm_nrdoc;
            Recebimento = false;
            Quitado = pagar.Crm_valorreceb >= pagar.Crm_valor;
            Ordem = Convert.ToInt32(pagar.Crm_parcela);
            IdPessoa = pessoas.FirstOrDefault(pessoa => pessoa.Cli_idinterno == pagar.Cli_idinterno)?.Cli_idinterno ?? 0;
            Descricao = $"Parcela gerado pelo sistema N°-{Numero}";
            Emissao = pagar.Crm_dtdoc;
            Valor = pagar.Crm_valor;
            Vencimento = pagar.Crm_dtvencto;
            PagamentoRecebimento = pagar.Crm_dtrecebto;
            ValorPagamentoRecebimento = pagar.Crm_valorreceb;
            CodigoPlanoConta = 2;
            Conta = contas.FirstOrDefault(conta => conta.Bca_codigo == pagar.Bca_codigo);
        }

        #endregion

        #region [ Propriedades ]

        public int Id { get; }
        public string Numero { get; private set; }
        public int Ordem { get; private set; }
        public int IdPessoa { get; private set; }
        public string Descricao { get; private set; }
        public DateTime Emissao { get; private set; }
        public decimal Valor { get; private set; }
        public DateTime Vencimento { get; private set; }
        public DateTime PagamentoRecebimento { get; private set; }
        public decimal ValorPagamentoRecebimento { get; private set; }
        public int CodigoPlanoConta { get; private set; }
        public bool Quitado { get; private set; }
        public bool Recebimento { get; private set; }

        public Conta Conta { get; private set; }

        #endregion

        #region [ Overrides ] 

        /// <summary>
        /// Tipo is R for receivables and P for payables; Valor is printed in the current culture's
        /// currency format with two decimals.
        /// </summary>
        public override string ToString()
        {
            var tipo = Recebimento ? "R" : "P";
            return $"Cliente: {IdPessoa} - Tipo: {tipo} - Valor: {Valor:c2}";
        }

        #endregion
    }

    public class PagarReceberLista
    {
        #region [ Construtores ]

        public PagarReceberLista()
        {
            PagamentosRecebimentos = new List<PagarReceber>();
        }

        #endregion

        #region [ Métodos ]

        /// <summary>
        /// The counter restarts at 0 on every call, so a second call on the same list adds entries
        /// whose Ids repeat those already present. Installments whose Crm_crcp is neither P nor R
        /// are skipped.
        /// </summary>
        public void AdicionarPagamentosRecebimentos(IEnumerable<Parcela> parcelas, IEnumerable<Pessoa> pessoas, IEnumerable<Conta> contas)
        {
            var identificador = 0;
            // These filters are lazy, so IsCliente and IsFornecedor are evaluated again on every
            // person lookup inside the setters.
            var clientes = pessoas.Where(p => p.IsCliente);
            var fornecedores = pessoas.Where(p => p.IsFornecedor);
            var parcelasReceber = parcelas.Where(parcela => parcela.IsReceber);
            foreach (var parcela in parcelasReceber)
            {
                var pagarReceber = new PagarReceber(ref identificador);
                pagarReceber.SetarRecebimento(parcela, clientes, contas);
                PagamentosRecebimentos.Add(pagarReceber);
            }

            // Payables come after all receivables and continue the same counter: with 3
            // receivables and 2 payables, the payables get Ids 4 and 5.
            var parcelaPagar = parcelas.Where(parcela => parcela.IsPagar);
            foreach (var parcela in parcelaPagar)
            {
                var pagarReceber = new PagarReceber(ref identificador);
                pagarReceber.SetarPagamento(parcela, fornecedores, contas);
                PagamentosRecebimentos.Add(pagarReceber);
            }
        }

        #endregion

        #region [ Propriedades ]

        /// <summary>
        /// Only the getter is public, but the list can still be changed, and entries build up
        /// across calls.
        /// </summary>
        public IList<PagarReceber> PagamentosRecebimentos { get; }

        #endregion
    }
}
