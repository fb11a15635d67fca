/*
 * Adds four more payment species to the emitter totalization panel and gives it its own cancel
 * flow. AdicionarEspeciesPagamento puts each species into Lista only when EspecieVisivel allows
 * it. For restaurants and hotels it adds restaurant-wrapped items that get both selectors;
 * otherwise it adds plain items that get only the right-hand selector. Four commands jump to a
 * species by its numeric code and add it, and PodePagar decides whether each command can run.
 * Cancelar uses the base cancel only for pharmacy sales tied to Farmácia Popular or a PBM lookup.
 * Every other cancel runs locally, then restores both panel stacks on the main thread.
 */
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using Zenrizo.D3.Infrastructure.Module.PontoDeVenda.ViewModels.ItensPagamentos;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelTotalizacaoEmissorBaseValeDetalhado : PainelTotalizacaoEmissorBase
    {
        /// <summary>
        /// Stored so the deposit, TED and DOC items can be given the session service; the value
        /// item built for code 5 never receives it.
        /// </summary>
        private readonly ISessaoService _sessaoService;

        /// <summary>
        /// Parameterless constructor: the commands and _sessaoService stay null when this path is
        /// used.
        /// </summary>
        protected PainelTotalizacaoEmissorBaseValeDetalhado() { }

        protected PainelTotalizacaoEmissorBaseValeDetalhado(ITefService tefService, IEmissorService emissorService, 
            ISessaoService sessaoService, IEventPublisher eventPublisher, 
            Seletor<IPainel> seletorDireito, IImpressoraNaoFiscalService impressoraNaoFiscalService, 
            Seletor<IPainel> seletorEsquerdo, IFarmaciaService farmaciaService, IConfiguracaoClientService configuracaoClientService, 
            IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite, IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead, 
            IMobileService mobileService) 
            : base(tefService, emissorService, sessaoService, eventPublisher, seletorDireito, impressoraNaoFiscalService, seletorEsquerdo,
                farmaciaService, configuracaoClientService, valorSangriaRepositoryWrite, valorSangriaRepositoryRead, mobileService)
        {
            _sessaoService = sessaoService;

            // Each command first moves the list position to the item whose
            // EspeciePagamentoPosicionar matches its code, then calls AdicionarItem with the same
            // code. ECommand uses 11, the code under which AdicionarEspeciesPagamento registers
            // the DepositoBancario item.
            ECommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == 11);
                AdicionarItem(11);
            },
            PodePagar);

            // SCommand uses 13, the code AdicionarEspeciesPagamento uses for the DOC item.
            SCommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == 13);
                AdicionarItem(13);
            },
            PodePagar);

            // ACommand uses 14, the code AdicionarEspeciesPagamento uses for the TED item.
            ACommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == 14);
                AdicionarItem(14);
            },
            PodePagar);

            // WCommand uses 12, a code that AdicionarEspeciesPagamento in this class does not add.
            WCommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == 12);
                AdicionarItem(12);
            },
            PodePagar);
        }

        protected override void AdicionarEspeciesPagamento()
        {
            // Base species are added before the ones below.
            base.AdicionarEspeciesPagamento();

            // Restaurant and hotel mode wraps each view model in ItemPagamentoRestaurante with
            // both selectors. The return at the end keeps the plain versions from also being
            // added.
            if (DadosSistema.IsRestauranteOuHotel)
            {
                // The value item is the only one in this branch added without ComSessaoService.
                if (EspecieVisivel(5))
                    Lista.Adicionar(
                        (ItemPagamentoViewModel)
                        ItemPagamentoRestaurante<ValeDetalhadoRestauranteViewModel, ValeDetalhadoViewModel>.Criar()
                            .ComSeletorDireito(Seletor)
                            .ComSeletorEsquerdo(SeletorEsquerdo)
                        );
                if (EspecieVisivel(11))
                    Lista.Adicionar(
                        (ItemPagamentoViewModel)
                        ItemPagamentoRestaurante<DepositoBancarioRestauranteViewModel, DepositoBancarioViewModel>.Criar()
                            .ComSessaoService(_sessaoService)
                            .ComSeletorDireito(Seletor)
                            .ComSeletorEsquerdo(SeletorEsquerdo)
                        );
                if (EspecieVisivel(14))
                    Lista.Adicionar(
                        (ItemPagamentoViewModel)
                        ItemPagamentoRestaurante<TedRestauranteViewModel, TedViewModel>.Criar()
                            .ComSessaoService(_sessaoService)
                            .ComSeletorDireito(Seletor)
                            .ComSeletorEsquerdo(SeletorEsquerdo)
                        );
                if (EspecieVisivel(13))
                    Lista.Adicionar(
                        (ItemPagamentoViewModel)
                        ItemPagamentoRestaurante<DocRestauranteViewModel, DocViewModel>.Criar()
                            .ComSessaoService(_sessaoService)
                            .ComSeletorDireito(Seletor)
                            .ComSeletorEsquerdo(SeletorEsquerdo)
                        );
                // Without this return each visible species would appear twice, once wrapped and
                // once plain.
                return;
            }

            // Non-restaurant items are configured only through ComSeletor with the right-hand
            // selector and never see SeletorEsquerdo.
            if (EspecieVisivel(5))
                Lista.Adicionar((ItemPagamentoViewModel)
                    ValeDetalhadoViewModel.Criar()
                    .ComSeletor(Seletor)
                );
            if (EspecieVisivel(11))
                Lista.Adicionar((ItemPagamentoViewModel)
                    DepositoBancarioViewModel.Criar()
                    .ComSessaoService(_sessaoService)
                    .ComSeletor(Seletor)
                );
            if (EspecieVisivel(14))
                Lista.Adicionar((ItemPagamentoViewModel)
                    TedViewModel.Criar()
                    .ComSessaoService(_sessaoService)
                    .ComSeletor(Seletor)
                );
            if (EspecieVisivel(13))
                Lista.Adicionar((ItemPagamentoViewModel)
                    DocViewModel.Criar()
                    .ComSessaoService(_sessaoService)
                    .ComSeletor(Seletor)
                );
        }

        public override void Cancelar()
        {
            // The pharmacy check runs first; every other kind of system goes straight to the local
            // cancel path.
            if (DadosSistema.IsFarmacia)
            {
                // A non-blank IdFarmaciaPopular or a non-null RetornoConsultaPbm on the
                // pre-document sends the cancel to the base implementation. In that case the local
                // steps below are skipped.
                if (!string.IsNullOrWhiteSpace(Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.IdFarmaciaPopular) ||
                    Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.RetornoConsultaPbm.IsNotNull())
                {
                    base.Cancelar();
                    return;
                }
            }

            // Cancellation and the variable reset happen before any navigation, so the panels are
            // left only after the state is cleared.
            ExecutarCancelamento();
            ReiniciarVariaveis();

            // Panel navigation is marshalled onto the main thread through ThreadPrincipal.
            ThreadPrincipal.Executar(() =>
            {
                Seletor.Voltar();
                // The left side is only rewound when it is currently showing the totalization
                // panel.
                if (!(SeletorEsquerdo.Painel is PainelEsquerdoTotalizacao)) return;

                // History is read before VoltarTudo so the quick menu can be reselected
                // afterwards. For example, if PainelMenuRapidoPontoDeVenda is anywhere in
                // Historico, the stack is rewound and then the quick menu is selected again.
                var painelMenuRapidoAtivoEmHistorico = SeletorEsquerdo.Historico.Any(x => x is PainelMenuRapidoPontoDeVenda);
                SeletorEsquerdo.VoltarTudo();
                if (painelMenuRapidoAtivoEmHistorico)
                    SeletorEsquerdo.Selecionar<PainelMenuRapidoPontoDeVenda>();
            });
        }

        /// <summary>
        /// Commands have protected setters so subclasses can replace the ones built in the
        /// constructor.
        /// </summary>
        public ICommand ECommand { get; protected set; }

        public ICommand WCommand { get; protected set; }

        public ICommand ACommand { get; protected set; }

        public ICommand SCommand { get; protected set; }
    }
}
