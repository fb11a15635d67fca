using TalriBex.Framework.Models.Enums.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.WA01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes
{
    /// <summary>
    /// Payment kind and amount of one consumer note or receipt payment entry, with card details for
    /// card codes.
    /// </summary>
    public class EspeciePagamento
    {
        /// <summary>
        /// Construtor <see cref="EspeciePagamento"/> class
        /// </summary>
        /// <param name="pag">Grupo: Dados do Pagamento Nota Fiscal do Consumidor eletrôncio.</param>
        public EspeciePagamento(Pag pag)
        {
            // Uses the group's vPag directly, without summing any detail entries.
            this.Valor = pag.vPag;
            this.SetarTipoEspeciePagamento(pag);
        }

        /// <summary>
        /// Construtor <see cref="EspeciePagamento"/> class
        /// </summary>
        /// <param name="mp">Grupo: Dados do Pagamento do Cupom Fiscal eletrôncio.</param>
        public EspeciePagamento(MP mp)
        {
            this.Valor = mp.vMP;
            this.SetarTipoEspeciePagamento(mp);
        }

        /// <summary>
        /// Setar tipo de especie do pagamento.
        /// </summary>
        /// <param name="pag">Grupo: Dados do Pagamento Nota Fiscal do Consumidor eletrôncio.</param>
        private void SetarTipoEspeciePagamento(Pag pag)
        {
            // Codes 3 and 4 also build card details; the flag passed is false for 3 and true for
            // 4.
            switch (pag.tPag)
            {
                case 2: // Cheque
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Cheque;
                    break;
                case 3: // Cartão de Crédito
                    // A tpIntegra of 2 classifies the card payment as Digital instead of credit
                    // card.
                    this.TipoEspeciePagamento = pag.card.tpIntegra == 2 ? TipoEspeciePagamento.Digital : TipoEspeciePagamento.CartaoCredito;
                    this.EspeciePagamentoCartao = new EspeciePagamentoCartao(pag.card, false);
                    break;
                case 4: // Cartão de Crédito
                    this.TipoEspeciePagamento = pag.card.tpIntegra == 2 ? TipoEspeciePagamento.Digital : TipoEspeciePagamento.CartaoCredito;
                    this.EspeciePagamentoCartao = new EspeciePagamentoCartao(pag.card, true);
                    break;
                case 5: // Credito Loja - Duplicata
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Duplicata;
                    break;
                case 10: // Vale Alimentação
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                case 11: // Vale Refeição
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                case 12: // Vale Presente
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                case 13: // Vale Combustivel
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                default:
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Dinheiro;
                    break;
            }
        }

        /// <summary>
        /// Setar tipo de especie do pagamento.
        /// </summary>
        /// <param name="mp">Grupo: Dados do Pagamento do Cupom Fiscal eletrôncio.</param>
        private void SetarTipoEspeciePagamento(MP mp)
        {
            // Receipt codes map like note codes, except card entries are always CartaoCredito and
            // card details are built without card data.
            switch (mp.cMP)
            {
                case 2: // Cheque
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Cheque;
                    break;
                case 3: // Cartão de Crédito
                    this.TipoEspeciePagamento = TipoEspeciePagamento.CartaoCredito;
                    // No card group exists in the receipt entry, so only the flag is passed: false
                    // for code 3 and true for code 4.
                    this.EspeciePagamentoCartao = new EspeciePagamentoCartao(false);
                    break;
                case 4: // Cartão de Crédito
                    this.TipoEspeciePagamento = TipoEspeciePagamento.CartaoCredito;
                    this.EspeciePagamentoCartao = new EspeciePagamentoCartao(true);
                    break;
                case 5: // Credito Loja - Duplicata
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Duplicata;
                    break;
                case 10: // Vale Alimentação
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                case 11: // Vale Refeição
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                case 12: // Vale Presente
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                case 13: // Vale Combustivel
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Outros;
                    break;
                default:
                    this.TipoEspeciePagamento = TipoEspeciePagamento.Dinheiro;
                    break;
            }
        }

        /// <summary>
        /// Gets and private sets Valor
        /// </summary>
        public decimal Valor { get; private set; }
        /// <summary>
        /// Gets and private sets Tipo Especie Pagamento
        /// </summary>
        public TipoEspeciePagamento TipoEspeciePagamento { get; private set; }
        /// <summary>
        /// Gets and private sets Especie Pagamento Cartao
        /// </summary>
        public EspeciePagamentoCartao EspeciePagamentoCartao { get; private set; }
    }
}
