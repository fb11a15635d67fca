/*
 * Represents a CarteiraDigital payment handled through a search panel on the right-hand selector
 * rather than TEF. Criar, ComEmissorService, ComPainelTotalizacao and ComSeletorDireito each store
 * their argument and return a new instance carrying all three dependencies, so chained calls
 * accumulate in any order. SomarValor passes the typed amount to PainelBuscaCarteiraDigital and
 * selects that panel. The amount is counted only when AdicionarCartaoResposta receives the
 * transaction, which also records it and hands a managerial report to the emitter.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using EspeciePagamentoValueObjectService = MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos.EspeciePagamentoValueObjectService;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
	public class CarteiraDigitalViewModel : ItemPagamentoViewModel, ICarteiraDigital
    {
        #region Constructors
        public CarteiraDigitalViewModel() { }
        private CarteiraDigitalViewModel(PainelTotalizacaoEmissorBase painelTotalizacao, IEmissorService emissorService, Seletor<IPainel> seletorDireito)
        {
            PainelTotalizacao = painelTotalizacao;
            EmissorService = emissorService;
            SeletorDireito = seletorDireito;
        }
        #endregion

        #region IProperties
        public IEmissorService EmissorService { get; protected set; }
        public Seletor<IPainel> SeletorDireito { get; protected set; }
        public PainelTotalizacaoEmissorBase PainelTotalizacao { get; protected set; }
        public override string Especie => $"[ Q ] {Descricao}";
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(24);
        /// <summary>
        /// Same species code 24 as CarteiraDigitalTefViewModel, positioned at 24 instead of 26.
        /// </summary>
        public override int EspeciePagamentoPosicionar => 24;
        /// <summary>
        /// Build does not copy this list, so each built instance starts with an empty one.
        /// </summary>
        public IList<InformacaoTransacaoCarteiraDigital> InformacoesTransacoes { get; protected set; } = new List<InformacaoTransacaoCarteiraDigital>();

        #endregion

        #region Methods

        public static CarteiraDigitalViewModel Criar()
        {
            return new CarteiraDigitalViewModel();
        }

        public CarteiraDigitalViewModel ComEmissorService(IEmissorService emissorService)
        {
            EmissorService = emissorService;
            return Build();
        }

        public CarteiraDigitalViewModel ComPainelTotalizacao(PainelTotalizacaoEmissorBase painelTotalizacao)
        {
            PainelTotalizacao = painelTotalizacao;
            return Build();
        }

        public CarteiraDigitalViewModel ComSeletorDireito(Seletor<IPainel> seletorDireito)
        {
            SeletorDireito = seletorDireito;
            return Build();
        }

        private CarteiraDigitalViewModel Build()
        {
            return new CarteiraDigitalViewModel(PainelTotalizacao, EmissorService, SeletorDireito);
        }

        public override void SomarValor(decimal valor)
        {
            // The amount and the cleared IsRecebimento flag are set before the panel is selected,
            // so it opens with both already in place.
            SeletorDireito.Get<PainelBuscaCarteiraDigital>().SetarValor(valor);
            SeletorDireito.Get<PainelBuscaCarteiraDigital>().SetarIsRecebimento(false);
            SeletorDireito.Selecionar<PainelBuscaCarteiraDigital, PainelTotalizacaoEmissorBase>();
            // Only notifies the view about Valor; no amount is added to this item here.
            RaisePropertyChanged(() => Valor);
        }

        public void AdicionarCartaoResposta(InformacaoTransacaoCarteiraDigital informacaoTransacaoTef)
        {
            // Calls base.SomarValor directly, because the override above would reopen the search
            // panel instead of adding ValorTotal.
            base.SomarValor(informacaoTransacaoTef.ValorTotal);
            InformacoesTransacoes.Add(informacaoTransacaoTef);
            // The report is built from the transaction, false and a flag telling whether
            // EmissorService is an IEcfService, and is then given back to the same EmissorService.
            EmissorService.AdicionarRelatorioGerencialInformacoesTransacao(RelatoriosEmissor.RetornarRelatorioGerencialInformacoesTransacao(informacaoTransacaoTef, false, HelperObject.Is<IEcfService>(EmissorService)));
        }
        #endregion
    }
}
