/*
 * Builds one account movement from a payment-or-receipt entry. It copies the entry's number,
 * receipt date and settled value, and derives the type and the description text from the entry's
 * Tipo. Ids come from a counter that the caller shares across constructions.
 */
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using System;

namespace TalriBex.ServiceDfe.Objects.PagamentosRecebimentos
{
    public class MovimentoConta
    {
        public MovimentoConta(ref int id, PagarReceberArquivo pagarReceberArquivo)
        {

            // The counter is incremented before it is read, so a caller starting at 0 gets ids 1,
            // 2, 3 and so on, and the caller's variable keeps the last id issued.
            id += 1; Id = id;
            
            Documento = pagarReceberArquivo.Numero;
            DataHoraCompetencia = pagarReceberArquivo.DataRecebimento;

            // Any Tipo other than Recebimento is labelled "Pagamento", both here and in Tipo
            // below.
            var tipo = pagarReceberArquivo.Tipo == TipoPagamentoRecebimento.Recebimento ? "Recebimento" : "Pagamento";

            Descricao = $"{tipo} do documento: Doc.: {pagarReceberArquivo.Numero} Ordem: {pagarReceberArquivo.Ordem}";
            Tipo = pagarReceberArquivo.Tipo == TipoPagamentoRecebimento.Recebimento ? TipoMovimentoConta.Recebimento : TipoMovimentoConta.Pagamento; 
            Valor = pagarReceberArquivo.ValorQuitado;
            CreditoDebito = TipoCreditoDebito.Credito;
        }
        public int Id { get; private set; }
        public String Documento { get; private set; }
        public DateTime DataHoraCompetencia { get; private set; }
        public String Descricao { get; private set; }
        public TipoMovimentoConta Tipo { get; private set; }
        public Decimal Valor { get; private set; }
        public TipoCreditoDebito CreditoDebito { get; private set; }
    }
}
