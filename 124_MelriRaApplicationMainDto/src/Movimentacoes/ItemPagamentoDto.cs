/*
 * Holds one payment entry of a movement. It carries the payment species, the agreement type and
 * two amounts, plus detail lists for TEF, POS and digital-wallet transactions, transaction
 * payments, installments on credit, vouchers and gift-voucher numbers. Each reference property
 * starts non-null, either as a placeholder species object or as an empty collection. Each setter
 * throws ArgumentNullException on null, so the lists can always be enumerated. No code here checks
 * that the detail lists match the species or that Valor agrees with ValorDigitado; both amounts
 * are kept exactly as assigned.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class ItemPagamentoDto
    {

        private EspeciePagamentoDto especiePagamento = new EspeciePagamentoDtoNull();
        /// <summary>
        /// Especie de pagamento da movimentação
        /// </summary>
        public EspeciePagamentoDto EspeciePagamento
        {
            get { return especiePagamento; }
            set { especiePagamento = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        public TipoConvenio TipoConvenio { get; set; } = TipoConvenio.Nenhum;

        public decimal Valor { get; set; } = 0;
        public decimal ValorDigitado { get; set; } = 0;

        /// <summary>
        /// The defaults are new List instances, but the properties expose only IEnumerable, so this
        /// type offers no add method and a whole new sequence is assigned through the setter.
        /// </summary>
        private IEnumerable<InformacaoTransacaoTefDto> informacoesTransacaoTef = new List<InformacaoTransacaoTefDto>();

        public IEnumerable<InformacaoTransacaoTefDto> InformacoesTransacaoTef
        {
            get { return informacoesTransacaoTef; }
            set { informacoesTransacaoTef = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        private IEnumerable<InformacaoTransacaoPosDto> informacoesTransacaoPos = new List<InformacaoTransacaoPosDto>();

        public IEnumerable<InformacaoTransacaoPosDto> InformacoesTransacaoPos
        {
            get { return informacoesTransacaoPos; }
            set { informacoesTransacaoPos = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        private IEnumerable<InformacaoTransacaoCarteiraDigitalDto> informacoesTransacaoCarteriaDigital = new List<InformacaoTransacaoCarteiraDigitalDto>();
        public IEnumerable<InformacaoTransacaoCarteiraDigitalDto> InformacoesTransacaoCarteriaDigital
        {
            get { return informacoesTransacaoCarteriaDigital; }
            set { informacoesTransacaoCarteriaDigital = value ?? throw new ArgumentNullException(nameof(value)); }
        }
        private IEnumerable<PagamentoTransacaoDto> pagamentosTransacoes = new List<PagamentoTransacaoDto>();
        public IEnumerable<PagamentoTransacaoDto> PagamentosTransacoes
        {
            get { return pagamentosTransacoes; }
            set { pagamentosTransacoes = value ?? throw new ArgumentNullException(nameof(value)); }
        }
        private IEnumerable<InformacaoParcelaPrazoDto> informacoesPrazo = new List<InformacaoParcelaPrazoDto>();

        /// <summary>
        /// Informacoes de parcelas caso o pagamento seja feito no prazo
        /// </summary>
        public IEnumerable<InformacaoParcelaPrazoDto> InformacoesPrazo
        {
            get { return informacoesPrazo; }
            set { informacoesPrazo = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        private IEnumerable<InformacaoValeDto> informacoesVale = new List<InformacaoValeDto>();
        /// <summary>
        /// Informações para o pagamento do tipo vale
        /// </summary>
        public IEnumerable<InformacaoValeDto> InformacoesVale
        {
            get { return informacoesVale; }
            set { informacoesVale = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        /// <summary>
        /// A plain flag with no link to InformacoesVale or ValePresenteId in this type; setting it
        /// changes no other property.
        /// </summary>
        public bool ValeTroca { get; set; } = false;

        /// <summary>
        /// Starts as an empty sequence; entries are kept as the strings assigned, with no format or
        /// duplicate check here.
        /// </summary>
        private IEnumerable<string> valePresenteId = Enumerable.Empty<string>();

        /// <summary>
        /// Lista de número dos vales presente digitados
        /// </summary>
        public IEnumerable<string> ValePresenteId
        {
            get { return valePresenteId; }
            set { valePresenteId = value ?? throw new ArgumentNullException(nameof(value)); }
        }
    }
}
