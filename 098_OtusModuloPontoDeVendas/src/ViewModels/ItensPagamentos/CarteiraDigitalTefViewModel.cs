/*
 * Represents a CarteiraDigital payment sent through TefService. It is built fluently: Criar, then
 * ComTefService, ComEmissorService and ComPainelTotalizacao. Each step stores its argument on the
 * current instance and returns a new one carrying all three services set so far, so chained calls
 * accumulate in any order. SomarValor only hands the typed amount to TefService.CartDigi. The
 * amount counts toward the payment only when AdicionarCartaoResposta receives the transaction
 * result and records it.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
    using Otus.Modulo.PontoDeVendas.Interfaces;
    using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
    using EspeciePagamentoValueObjectService = MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos.EspeciePagamentoValueObjectService;

    public class CarteiraDigitalTefViewModel : ItemPagamentoViewModel, ICarteiraDigital
    {
        #region Parameters
        /// <summary>
        /// Exact text, compared case-sensitively with Equals, that SomarValor looks for among the
        /// ECF species descriptions.
        /// </summary>
        public static string DescricaoEcf => "Cart. Digital";
        /// <summary>
        /// Filled only by AdicionarCartaoResposta, one entry per result in arrival order.
        /// </summary>
        public IList<InformacaoTransacaoCarteiraDigital> InformacoesTransacoes { get; protected set; } = new List<InformacaoTransacaoCarteiraDigital>();
        #endregion

        #region Contructors
        public CarteiraDigitalTefViewModel() { }

        private CarteiraDigitalTefViewModel(ITefService tefService, PainelTotalizacaoEmissorBase painelTotalizacao, IEmissorService emissorService)
        {
            TefService = tefService;
            PainelTotalizacao = painelTotalizacao;
            EmissorService = emissorService;
        }
        #endregion

        #region Properties
        public ITefService TefService { get; protected set; }
        public IEmissorService EmissorService { get; protected set; }
        public PainelTotalizacaoEmissorBase PainelTotalizacao { get; protected set; }
        public override string Especie => $"[ R ] Carteira digital - TEF";
        /// <summary>
        /// Uses the same species code 24 as CarteiraDigitalViewModel, but
        /// EspeciePagamentoPosicionar below is 26 instead of 24.
        /// </summary>
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(24);
        public override int EspeciePagamentoPosicionar => 26;
        #endregion

        #region Methods

        public static CarteiraDigitalTefViewModel Criar()
        {
            return new CarteiraDigitalTefViewModel();
        }

        public CarteiraDigitalTefViewModel ComTefService(ITefService tefService)
        {
            TefService = tefService;
            return Build();
        }

        public CarteiraDigitalTefViewModel ComEmissorService(IEmissorService emissorService)
        {
            EmissorService = emissorService;
            return Build();
        }

        public CarteiraDigitalTefViewModel ComPainelTotalizacao(PainelTotalizacaoEmissorBase painelTotalizacao)
        {
            PainelTotalizacao = painelTotalizacao;
            return Build();
        }

        /// <summary>
        /// Only the three services are passed on, so Valor and InformacoesTransacoes are not copied
        /// into the new instance.
        /// </summary>
        private CarteiraDigitalTefViewModel Build()
        {
            return new CarteiraDigitalTefViewModel(TefService, PainelTotalizacao, EmissorService);
        }

        public override void SomarValor(decimal valor)
        {
            // Stays 0 unless the lambda below runs and assigns it, so 0 is what CartDigi receives
            // in that case.
            var indiceEspecieEcf = 0;

            HelperObject.ToDo<IEcfService>(EmissorService, ecf =>
            {
                // The index is counted within the filtered array, not the full species list: with
                // species [A allowed, B not allowed, Cart. Digital allowed], the array is [A,
                // Cart. Digital] and the index is 1.
                var especies = ecf.Especies.Where(especie => especie.PermiteVinculado).ToArray();
                indiceEspecieEcf = especies.FindIndex(x => x.Descricao.Equals(DescricaoEcf));
            });

            var subtotal = PainelTotalizacao.Subtotal;
            // Sums the item values independently of Subtotal, so both reach CartDigi; with items
            // of 10.00 and 5.50, total is 15.50 whatever Subtotal holds.
            var total = PainelTotalizacao.Lista.Itens.Sum(x => x.Valor);
            TefService.CartDigi(valor, subtotal, total, PainelTotalizacao.PossuiAcrescimoDesconto, indiceEspecieEcf, false);
        }

        public void AdicionarCartaoResposta(InformacaoTransacaoCarteiraDigital informacaoTransacaoTef)
        {
            // Calls base.SomarValor directly, because the override above would send another
            // CartDigi request instead of adding the confirmed ValorTotal.
            base.SomarValor(informacaoTransacaoTef.ValorTotal);
            InformacoesTransacoes.Add(informacaoTransacaoTef);
        }
        #endregion
    }
}
