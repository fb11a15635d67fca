/*
 * Handles Shipay digital-wallet payments in two steps: SomarValor only opens the Shipay search
 * panel with the requested amount, and the amount is credited later, when AdicionarCartaoResposta
 * receives the transaction result. Each response is added to the stored list, and a management
 * report built from it is sent to the emissor service. Each builder sets one dependency and
 * returns a new instance built from the emissor service, the totalization panel and the right-hand
 * selector.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Helpers;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using MelriRa.Infrastructure.Crosscutting.Helper.Exceptions;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class CarteiraDigitalShipayViewModel : ItemPagamentoViewModel, ICarteiraDigital
    {
        #region Construtores

        public CarteiraDigitalShipayViewModel()
        {
        }

        /// <summary>
        /// Used only by Build; it copies the three dependencies, while Valor and the transaction
        /// list start fresh.
        /// </summary>
        private CarteiraDigitalShipayViewModel(PainelTotalizacaoEmissorBase painelTotalizacao, IEmissorService emissorService, Seletor<IPainel> seletorDireito)
        {
            PainelTotalizacao = painelTotalizacao;
            EmissorService = emissorService;
            SeletorDireito = seletorDireito;
        }

        #endregion Construtores

        #region Builder

        public static CarteiraDigitalShipayViewModel Criar() => new CarteiraDigitalShipayViewModel();

        public CarteiraDigitalShipayViewModel ComEmissorService(IEmissorService emissorService)
        {
            EmissorService = emissorService;
            return Build();
        }

        public CarteiraDigitalShipayViewModel ComPainelTotalizacao(PainelTotalizacaoEmissorBase painelTotalizacao)
        {
            PainelTotalizacao = painelTotalizacao;
            return Build();
        }

        public CarteiraDigitalShipayViewModel ComSeletorDireito(Seletor<IPainel> seletorDireito)
        {
            SeletorDireito = seletorDireito;
            return Build();
        }

        /// <summary>
        /// The new instance gets an empty InformacoesTransacoes list, so builder calls made after
        /// responses were recorded drop those responses.
        /// </summary>
        private CarteiraDigitalShipayViewModel Build() => new CarteiraDigitalShipayViewModel(PainelTotalizacao, EmissorService, SeletorDireito);

        #endregion Builder

        #region Ambiente

        public IList<InformacaoTransacaoCarteiraDigital> InformacoesTransacoes { get; protected set; } = new List<InformacaoTransacaoCarteiraDigital>();

        public IEmissorService EmissorService { get; protected set; }

        public Seletor<IPainel> SeletorDireito { get; protected set; }

        public PainelTotalizacaoEmissorBase PainelTotalizacao { get; protected set; }

        public override string Especie => $"[ I ] Carteira digital - SHIPAY";

        #endregion Ambiente

        #region Regras

        public override void SomarValor(decimal valor)
        {
            // The person is passed as null, so the panel receives only the amount, and it holds
            // that amount before it is selected and shown.
            SeletorDireito.Get<PainelBuscaCarteiraDigitalShipay>().SetarPessoaEValor(null, valor);

            SeletorDireito.Selecionar<PainelBuscaCarteiraDigitalShipay>();
        }

        /// <summary>
        /// Calls base.SomarValor directly, because the override above only opens the panel and
        /// credits nothing.
        /// </summary>
        public void AdicionarCartaoResposta(InformacaoTransacaoCarteiraDigital informacaoTransacaoTef)
        {
            // Soma o valor ao emissor
            base.SomarValor(informacaoTransacaoTef.ValorTotal);

            InformacoesTransacoes.Add(informacaoTransacaoTef);

            // The last flag tells the report builder whether the emissor is an ECF service; the
            // literal true is passed unchanged.
            EmissorService.AdicionarRelatorioGerencialInformacoesTransacao(RelatoriosEmissor
                                                                           .RetornarRelatorioGerencialInformacoesTransacao(informacaoTransacaoTef
                                                                                , true
                                                                                , EmissorService.Is<IEcfService>()));
        }

        #endregion Regras

        #region SAT

        /// <summary>
        /// The SAT payment kind is looked up by code 24; the list position comes from the separate
        /// value 25 below.
        /// </summary>
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(24);

        public override int EspeciePagamentoPosicionar => 25;

        #endregion SAT
    }
}
