/*
 * Turns one Pagar or Receber row into a typed payable/receivable record. SetarPagamentoRecebimento
 * copies and converts each field, resolves person and seller codes through lookups, and then
 * derives Situacao from the settled amount. Codigo comes from a counter the caller passes by
 * reference, so sequential calls that share one counter get sequential codes. Every property
 * except Situacao has a private setter, so this method is the only way to fill them.
 */
using System;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Financeiro
{
    public class PagarReceber
    {
        public void SetarPagamentoRecebimento(ref int codigo, TipoPagarReceber tipoPagarReceber, PagarReceberBase pagarReceberBase, ILookup<string, Pessoa> pessoas, ILookup<string, Pessoa> vendedores)
        {
            // Incremented before it is used, so a counter starting at 0 gives the first record
            // Codigo 1. The caller sees the new value because the counter is passed by ref. If a
            // later line throws, the counter has already advanced.
            codigo++;

            Codigo = codigo;
            Numero = pagarReceberBase.Numero.RemoverTextoAposEspacoEmBranco();
            Tipo = tipoPagarReceber;
            Ordem = pagarReceberBase.Ordem.ToInt();
            // An ILookup returns an empty sequence for an unknown key, so an unmatched Cli_For
            // gives null from FirstOrDefault and CodigoPessoa 0. When several people share the
            // key, the first one wins. Vendedor is resolved the same way below.
            CodigoPessoa = pessoas[pagarReceberBase.Cli_For].FirstOrDefault()?.Codigo.ToInt() ?? 0;
            // An empty description is replaced by a generated text that embeds the already trimmed
            // Numero.
            Descricao = pagarReceberBase.Descricao.IsNotNullOrEmpty() ? pagarReceberBase.Descricao : $"Parcela gerado pelo sistema N°-{Numero}";
            Emissao = pagarReceberBase.Emissao;
            Valor = pagarReceberBase.Valor.ToDecimal();
            Vencimento = pagarReceberBase.Vencimento;
            PagamentoRecebimento = pagarReceberBase.Pagamento;
            ValorPagamentoRecebimento = pagarReceberBase.Valor_Pago_Recebido.ToDecimal();
            CodigoVendedor = vendedores[pagarReceberBase.Vendedor].FirstOrDefault()?.Codigo.ToInt() ?? 0;
            Especie = pagarReceberBase.Especie;
            // Only an all-digit Numero becomes the movement code: for example "1234" gives 1234
            // and "12A" gives 0.
            CodigoMovimentacao = Numero.All(char.IsDigit) ? Numero.ToInt() : 0;
            ModeloMovimentacao = pagarReceberBase.Modelo;
            SerieMovimentacao = pagarReceberBase.Serie;
            SubSerieMovimentacao = pagarReceberBase.SubSerie;
            // The emptiness check runs first because All on its own would accept an empty string.
            // Non-numeric account and cost centre codes map to 0.
            CodigoPlanoConta = pagarReceberBase.Conta.IsNotNullOrEmpty() && pagarReceberBase.Conta.All(char.IsDigit) ? pagarReceberBase.Conta.ToInt() : 0;
            CodigoCentroCusto = pagarReceberBase.Custo.IsNotNullOrEmpty() && pagarReceberBase.Custo.All(char.IsDigit) ? pagarReceberBase.Custo.ToInt() : 0;
            QuitadoNoEcf = pagarReceberBase.QuitadoNoEcf;

            // Runs last so that it sees the ValorPagamentoRecebimento just copied in.
            ValidarSituacao();
        }

        private void ValidarSituacao()
        {
            // Any positive settled amount counts as Liquidado, whatever the total. For example, a
            // Valor of 100 with 40 paid gives Liquidado, while 0 paid gives EmAberto.
            Situacao = ValorPagamentoRecebimento > decimal.Zero ? SituacaoPagarReceber.Liquidado : SituacaoPagarReceber.EmAberto;
        }

        public int Codigo { get; private set; }

        public string Numero { get; private set; }

        public TipoPagarReceber Tipo { get; private set; }

        /// <summary>
        /// The only property with a public setter, so the derived status can be overridden after
        /// SetarPagamentoRecebimento.
        /// </summary>
        public SituacaoPagarReceber Situacao { get; set; }

        public int Ordem { get; private set; }

        public int CodigoPessoa { get; private set; }

        public string Descricao { get; private set; }

        public DateTime Emissao { get; private set; }

        public decimal Valor { get; private set; }

        public DateTime Vencimento { get; private set; }

        public DateTime PagamentoRecebimento { get; private set; }

        public decimal ValorPagamentoRecebimento { get; private set; }

        public int CodigoVendedor { get; private set; }

        public string Especie { get; private set; }

        public int CodigoMovimentacao { get; private set; }

        public string ModeloMovimentacao { get; private set; }
        public string SerieMovimentacao { get; private set; }

        public string SubSerieMovimentacao { get; private set; }

        public int CodigoPlanoConta { get; private set; }

        public int CodigoCentroCusto { get; private set; }

        public bool QuitadoNoEcf { get; private set; }
    }
}
