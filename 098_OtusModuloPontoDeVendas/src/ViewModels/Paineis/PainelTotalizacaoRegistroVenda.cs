/*
 * Declares a panel class that adds nothing of its own to
 * PainelTotalizacaoEmissorBaseValeDetalhado. All of its behaviour comes from that base, fed with a
 * registro-venda emitter service and the other dependencies.
 */
#region Usings

using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces; using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;

#endregion

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelTotalizacaoRegistroVenda : PainelTotalizacaoEmissorBaseValeDetalhado
    {
        /// <summary>
        /// Supplies no services, so the base is built through its own parameterless path.
        /// </summary>
        public PainelTotalizacaoRegistroVenda()
        { }
        /// <summary>
        /// Passes every dependency to the base in the same order, with the IRegistroVendaService as
        /// the emitter service and separate selectors for the right and left sides.
        /// </summary>
        public PainelTotalizacaoRegistroVenda(ITefService tefService, IRegistroVendaService emissorService, ISessaoService sessaoService,
                                               IEventPublisher eventPublisher, Seletor<IPainel> seletorDireito,
                                               IImpressoraNaoFiscalService impressoraNaoFiscalService, Seletor<IPainel> seletorEsquerdo,
                                               IFarmaciaService farmaciaService, IConfiguracaoClientService configuracaoClientService,
                                               IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite,
                                               IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead,
                                               IMobileService mobileService) : base(tefService, emissorService, sessaoService, eventPublisher, seletorDireito, impressoraNaoFiscalService, seletorEsquerdo, farmaciaService, configuracaoClientService, valorSangriaRepositoryWrite, valorSangriaRepositoryRead, mobileService)
        { }
    }
}
