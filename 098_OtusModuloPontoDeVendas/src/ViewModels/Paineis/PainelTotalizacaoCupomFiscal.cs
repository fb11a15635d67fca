/*
 * Extends the base totalization panel for fiscal coupons by adding promotional messages at
 * finalization and a voucher entry to the payment list. At finalization it reads the selected
 * profile's company through the session service to add a state-specific message, then adds one
 * dispensing-reference message per fuel item in the document panel. Only after that does it hand
 * over to the base finalization. Payment species are built by the base first, then at most one
 * voucher entry is appended.
 */
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos;
using Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais;
using System.Linq;
using System.Reactive.Linq;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis 
{
    public class PainelTotalizacaoCupomFiscal : PainelTotalizacaoEmissorBase 
    {
        /// <summary>
        /// Also passed to the base; kept here to reach the selected profile's company and its state
        /// during finalization.
        /// </summary>
        private readonly ISessaoService _sessaoService;

        public PainelTotalizacaoCupomFiscal()
        {

        }

        public PainelTotalizacaoCupomFiscal(ITefService tefService, EcfService ecfService, IEventPublisher eventPublisher, ISessaoService sessaoService, Seletor<IPainel> seletorDireito, IImpressoraNaoFiscalService impressoraNaoFiscalService, Seletor<IPainel> seletorEsquerdo, IFarmaciaService farmaciaService, MelriRa.Infrastructure.Crosscutting.Interfaces.IConfiguracaoClientService configuracaoClientService, IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite, IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead, IMobileService mobileService) : base(tefService, ecfService, sessaoService, eventPublisher, seletorDireito, impressoraNaoFiscalService, seletorEsquerdo, farmaciaService, configuracaoClientService, valorSangriaRepositoryWrite, valorSangriaRepositoryRead, mobileService)
        {
            _sessaoService = sessaoService;
        }

        protected override void FinalizarDocumentoFiscal()
        {
            // Applies only when the company state's IBGE code equals 25; the message carries the
            // emission date, the operation counter, the company's state registration and the
            // current subtotal.
            if(_sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Municipio.Uf.CodigoIbge == 25)
                AdicionarMensagemPromocional(ParaibaLegalMensagemPromocional.Criar().ComData(EmissorService.RetornarDataEmissao()).ComCoo(EmissorService.RetornarContadorOrdemOperacao()).ComIe(_sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Ie).ComTotal(Subtotal));

            if (Seletor.Get<PainelDocumentoFiscal>().TemAbastecimento)
            {
                // OfType keeps only fuel items; inactive ones still get a message, marked through
                // ComItemCancelado(!Ativo).
                foreach (var itemDocumentoFiscal in Seletor.Get<PainelDocumentoFiscal>().Lista.Itens.OfType<ItemDocumentoFiscalCombustivel>())
                {
                    AdicionarMensagemPromocional(ReferenciaSistemaAbastecimentoMensagemPromocional.Criar().ComNumeroBico(itemDocumentoFiscal.Abastecimento.NumeroDoBicoNoSoftware).ComEncerranteInicial(itemDocumentoFiscal.Abastecimento.EncerranteInicial)
                        .ComEncerranteFinal(itemDocumentoFiscal.Abastecimento.EncerranteFinal)
                        .ComLitros(itemDocumentoFiscal.Abastecimento.Litros)
                        .ComItemCancelado(!itemDocumentoFiscal.Ativo)
                        .ComCupomManual(itemDocumentoFiscal.RegistroAbastecimentoManual)
                        .Build());
                }
            }

            // Called last so every message added above is already registered when the base
            // finalizes the document.
            base.FinalizarDocumentoFiscal();
        }

        protected override void AdicionarEspeciesPagamento()
        {
            base.AdicionarEspeciesPagamento();

            // Restaurant or hotel setups get the restaurant voucher item bound to the left
            // selector, and the early return stops the plain voucher from also being added.
            if (DadosSistema.IsRestauranteOuHotel && EspecieVisivel(5))
            {
                Lista.Adicionar(ItemPagamentoRestaurante<ValeRestauranteViewModel, ValeViewModel>.Criar().ComSeletorEsquerdo(SeletorEsquerdo));

                return;
            }

            // Reached only outside restaurant or hotel setups, or when species 5 is hidden, in
            // which case nothing is added.
            if (EspecieVisivel(5))
            {
                Lista.Adicionar(ValeViewModel.Criar());
            }
        }
    }
}
