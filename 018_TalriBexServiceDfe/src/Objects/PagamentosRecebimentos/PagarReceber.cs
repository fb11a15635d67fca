using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.WA01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Y01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01;
using System;
using System.Linq;

namespace TalriBex.ServiceDfe.Objects.PagamentosRecebimentos
{
    /// <summary>
    /// One installment to pay or receive; Ativo, settlement and due date come from the matching
    /// imported file row.
    /// </summary>
    public class PagarReceber
    {
        /// <summary>
        /// Construtor <see cref="PagarReceber"/> class
        /// </summary>
        /// <param name="id">Id Gerado</param>
        /// <param name="numero">Numero da nota fiscal.</param>
        /// <param name="modelo">Modelo.</param>
        /// <param name="serie">Serie.</param>
        /// <param name="dataHora">Data e hora.</param>
        /// <param name="tipoPagamentoRecebimento">Tipo de pagamento ou recebimento.</param>
        /// <param name="idPessoa">Id da pessoa.</param>
        /// <param name="dup">Grupo: Dados do Pagamento Nota Fiscal.</param>
        /// <param name="pagarReceberArquivo">Pagamento e Recebimento do arquivo.</param>
        public PagarReceber(ref int id, string numero, string modelo, int serie, DateTime dataHora, TipoPagamentoRecebimento tipoPagamentoRecebimento, int idPessoa, Dup dup, PagarReceberArquivo pagarReceberArquivo)
        {
            // Increments the caller's counter before use, so the first installment gets Id 1 and
            // the caller sees the last Id assigned.
            id += 1;
            this.Id = id;
            this.Ativo = !pagarReceberArquivo.Cancelado;
            this.Numero = numero;
            this.Modelo = modelo;
            this.Serie = serie;
            this.Ordem = pagarReceberArquivo.Ordem;
            // For example note 123, order 2 gives "Parcela gerada pelo sistema N°-123 2".
            this.Descricao = $"Parcela gerada pelo sistema N°-{this.Numero} {this.Ordem}";
            this.DataHora = dataHora;
            // The duplicate's own due date is used only when no file row matched; otherwise the
            // file's date wins.
            this.DataVencimento = pagarReceberArquivo.IsNull() ? dup.dVenc : pagarReceberArquivo.DataVencimento;
            this.TipoPagamentoRecebimento = tipoPagamentoRecebimento;
            // The amount always comes from the duplicate, never from the file row.
            this.Valor = dup.vDup;
            this.ValorQuitado = pagarReceberArquivo.Quitado ? pagarReceberArquivo.ValorQuitado : decimal.Zero;
            this.DataRecebimento = pagarReceberArquivo.Quitado ? pagarReceberArquivo.DataRecebimento : DateTime.MinValue;
            this.IdPessoa = idPessoa;
            // With no file row the installment is marked paid; with a row it is paid only when the
            // row says Quitado, otherwise Autorizado.
            this.Situacao = pagarReceberArquivo.IsNull() ? TipoSituacao.Pago : pagarReceberArquivo.Quitado ? TipoSituacao.Pago : TipoSituacao.Autorizado;
            // Notes carry no payment kind here, so duplicates are always recorded as cash.
            this.EspeciePagamento = TipoEspeciePagamento.Dinheiro;
        }

        /// <summary>
        /// Construtor <see cref="PagarReceber"/> class
        /// </summary>
        /// <param name="id">Id Gerado</param>
        /// <param name="numero">Numero da nota fiscal.</param>
        /// <param name="modelo">Modelo.</param>
        /// <param name="serie">Serie.</param>
        /// <param name="tipoPagamentoRecebimento">Tipo de pagamento ou recebimento.</param>
        /// <param name="idPessoa">Id da pessoa.</param>
        /// <param name="pag">Grupo: Dados do Pagamento Nota Fiscal do Consumidor eletrôncio.</param>
        /// <param name="pagarReceberArquivo">Pagamento e Recebimento do arquivo.</param>
        public PagarReceber(ref int id, string numero, string modelo, int serie, TipoPagamentoRecebimento tipoPagamentoRecebimento, int idPessoa, Pag pag, PagarReceberArquivo pagarReceberArquivo)
        {
            // The summed detail amounts take precedence over the group's vPag; an empty detail
            // list falls back to vPag.
            decimal valorDetPag = pag.detPag.Any() ? pag.detPag.Sum(det => det.vPag) : pag.vPag;

            id += 1;
            this.Id = id;
            this.Ativo = !pagarReceberArquivo.Cancelado;
            this.Numero = numero;
            this.Modelo = modelo;
            this.Serie = serie;
            this.Ordem = pagarReceberArquivo.Ordem;
            this.Descricao = $"Parcela gerada pelo sistema N°-{this.Numero} {this.Ordem}";
            // Issue and due dates come only from the file row here, not from the receipt itself.
            this.DataHora = pagarReceberArquivo.DataEmissao;
            this.DataVencimento = pagarReceberArquivo.DataVencimento;
            this.TipoPagamentoRecebimento = tipoPagamentoRecebimento;
            // A zero or negative computed amount falls back to the file row's Valor.
            this.Valor = valorDetPag > decimal.Zero ? valorDetPag : pagarReceberArquivo.Valor;
            this.ValorQuitado = pagarReceberArquivo.Quitado ? pagarReceberArquivo.ValorQuitado : decimal.Zero;
            this.DataRecebimento = pagarReceberArquivo.Quitado ? pagarReceberArquivo.DataRecebimento : DateTime.MinValue;
            this.IdPessoa = idPessoa;
            this.Situacao = pagarReceberArquivo.IsNull() ? TipoSituacao.Pago : pagarReceberArquivo.Quitado ? TipoSituacao.Pago : TipoSituacao.Autorizado;
            this.SetarEspeciePagamento(pag);
        }

        /// <summary>
        /// Construtor <see cref="PagarReceber"/> class
        /// </summary>
        /// <param name="id">Id Gerado</param>
        /// <param name="numero">Numero Cupom fiscal eletrôncio.</param>
        /// <param name="modelo">Modelo.</param>
        /// <param name="tipoPagamentoRecebimento">Tipo de pagamento ou recebimento.</param>
        /// <param name="idPessoa">Id da pessoa.</param>
        /// <param name="mp">Grupo: Dados do Pagamento do Cupom eletrôncio.</param>
        /// <param name="pagarReceberArquivo">Pagamento e Recebimento do arquivo.</param>
        public PagarReceber(ref int id, string numero, string modelo, TipoPagamentoRecebimento tipoPagamentoRecebimento, int idPessoa, MP mp, PagarReceberArquivo pagarReceberArquivo)
        {
            id += 1;
            this.Id = id;
            this.Ativo = !pagarReceberArquivo.Cancelado;
            this.Numero = numero;
            this.Modelo = modelo;
            this.Ordem = pagarReceberArquivo.Ordem;
            this.Descricao = $"Parcela gerada pelo sistema N°-{this.Numero} {this.Ordem}";
            this.DataHora = pagarReceberArquivo.DataEmissao;
            this.DataVencimento = pagarReceberArquivo.DataVencimento;
            this.TipoPagamentoRecebimento = tipoPagamentoRecebimento;
            this.Valor = mp.vMP;
            this.ValorQuitado = pagarReceberArquivo.Quitado ? pagarReceberArquivo.ValorQuitado : decimal.Zero;
            this.DataRecebimento = pagarReceberArquivo.Quitado ? pagarReceberArquivo.DataRecebimento : DateTime.MinValue;
            this.IdPessoa = idPessoa;
            this.Situacao = pagarReceberArquivo.IsNull() ? TipoSituacao.Pago : pagarReceberArquivo.Quitado ? TipoSituacao.Pago : TipoSituacao.Autorizado;
            this.SetarEspeciePagamento(mp);
        }

        /// <summary>
        /// Setar tipo de especie do pagamento.
        /// </summary>
        /// <param name="pag">Grupo: Dados do Pagamento Nota Fiscal.</param>
        private void SetarEspeciePagamento(Pag pag)
        {
            // tPag codes 3 and 4 both map to credit card, or to Digital when the card's tpIntegra
            // is 2; codes 10 to 13 map to Outros and any unlisted code to Dinheiro.
            switch (pag.tPag)
            {
                case 2: // Cheque
                    this.EspeciePagamento = TipoEspeciePagamento.Cheque;
                    break;
                case 3: // Cartão de Crédito
                    this.EspeciePagamento = pag.card.tpIntegra == 2 ? TipoEspeciePagamento.Digital : TipoEspeciePagamento.CartaoCredito;
                    break;
                case 4: // Cartão de Crédito
                    this.EspeciePagamento = pag.card.tpIntegra == 2 ? TipoEspeciePagamento.Digital : TipoEspeciePagamento.CartaoCredito;
                    break;
                case 5: // Credito Loja - Duplicata
                    this.EspeciePagamento = TipoEspeciePagamento.Duplicata;
                    break;
                case 10: // Vale Alimentação
                    this.EspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                case 11: // Vale Refeição
                    this.EspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                case 12: // Vale Presente
                    this.EspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                case 13: // Vale Combustivel
                    this.EspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                default:
                    this.EspeciePagamento = TipoEspeciePagamento.Dinheiro;
                    break;
            }
        }

        /// <summary>
        /// Setar tipo de especie do pagamento.
        /// </summary>
        /// <param name="mp">Grupo: Dados do Pagamento do Cupom Fiscal eletrôncio.</param>
        private void SetarEspeciePagamento(MP mp)
        {
            // Same mapping as for Pag, but without the card integration check, so codes 3 and 4
            // are always CartaoCredito.
            switch (mp.cMP)
            {
                case 2: // Cheque
                    this.EspeciePagamento = TipoEspeciePagamento.Cheque;
                    break;
                case 3: // Cartão de Crédito
                    this.EspeciePagamento = TipoEspeciePagamento.CartaoCredito;
                    break;
                case 4: // Cartão de Crédito
                    this.EspeciePagamento = TipoEspeciePagamento.CartaoCredito;
                    break;
                case 5: // Credito Loja - Duplicata
                    this.EspeciePagamento = TipoEspeciePagamento.Duplicata;
                    break;
                case 10: // Vale Alimentação
                    this.EspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                case 11: // Vale Refeição
                    this.EspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                case 12: // Vale Presente
                    this.EspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                case 13: // Vale Combustivel
                    this.EspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                default:
                    this.EspeciePagamento = TipoEspeciePagamento.Dinheiro;
                    break;
            }
        }

        /// <summary>
        /// Gets and private sets Id
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// Gets and private sets Ativo
        /// </summary>
        public bool Ativo { get; private set; }
        /// <summary>
        /// Gets Numero
        /// </summary>
        public string Numero { get; }
        /// <summary>
        /// Gets and private sets Modelo
        /// </summary>
        public string Modelo { get; private set; }
        /// <summary>
        /// Gets and private sets Serie
        /// </summary>
        public int Serie { get; private set; }
        /// <summary>
        /// Gets Ordem
        /// </summary>
        public int Ordem { get; }
        /// <summary>
        /// Gets and private sets Descricao
        /// </summary>
        public string Descricao { get; private set; }
        /// <summary>
        /// Gets and private sets DataHora
        /// </summary>
        public DateTime DataHora { get; private set; }
        /// <summary>
        /// Gets and private sets Data Vencimento
        /// </summary>
        public DateTime DataVencimento { get; private set; }
        /// <summary>
        /// Gets and private sets Especie Pagamento
        /// </summary>
        public TipoEspeciePagamento EspeciePagamento { get; private set; }
        /// <summary>
        /// Gets and private sets Tipo de Pagamento Recebimento
        /// </summary>
        public TipoPagamentoRecebimento TipoPagamentoRecebimento { get; private set; }
        /// <summary>
        /// Gets and private sets Valor
        /// </summary>
        public decimal Valor { get; private set; }
        /// <summary>
        /// Gets and sets Data Recebimento
        /// </summary>
        public DateTime DataRecebimento { get; set; }
        /// <summary>
        /// Gets and private sets ValorQuitado
        /// </summary>
        public decimal ValorQuitado { get; private set; }
        /// <summary>
        /// Gets and private sets Situacao
        /// </summary>
        public TipoSituacao Situacao { get; private set; }
        /// <summary>
        /// Gets and private sets Id Pessoa
        /// </summary>
        public int IdPessoa { get; private set; }
    }
}
