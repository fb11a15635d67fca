/*
 * Sets up the point-of-sale mode for PAF NFC-e on top of the NFC-e mode. It registers the
 * right-hand panels, binds F12 to the fiscal menu panel, builds the mode's description and passes
 * status checks to the PAF NFC-e service. Panels are resolved from the Unity container with some
 * constructor arguments overridden, so they share this mode's selectors and emitter service. Which
 * extra panels are added depends on the business type of the company in the session's selected
 * profile.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Microsoft.Practices.Unity;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ModoFuncionamentoPafNfce : ModoFuncionamentoNfce
    {
        public ModoFuncionamentoPafNfce(ISessaoService sessaoService, INfceService emissorService, IUnityContainer container) : base(sessaoService, emissorService, container)
        {
            // F12 selects the fiscal menu panel. Its can-execute check turns it off while the
            // fiscal document panel's state is DocumentoFiscalAberto.
            F12Command = new DelegateCommand(
                () => SeletorDireito.Selecionar<PainelMenuFiscalPafNfce>(),
                () => !(SeletorDireito.Get<PainelDocumentoFiscal>().Estado is DocumentoFiscalAberto)
            );
        }

        /// <summary>
        /// Each ParameterOverride is matched to a constructor parameter by name. If a panel renames
        /// emissorService, seletorDireito or seletorEsquerdo, it will not receive these instances.
        /// </summary>
        protected override void AdicionarPaineis(ISessaoService sessaoService, IUnityContainer container)
        {
            // Every business type gets the panels added before the switch; the switch adds only
            // the type-specific ones.
            SeletorDireito.Adicionar(container.Resolve<PainelIdentificacaoPafNfce>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelRegistrosPafNfce>(new ParameterOverride("emissorService", EmissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelVendasIdentificadasPeloCpfCnpj>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelRequisicoesExternasRegistradas>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaKit>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaTipoDeVale>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            // Totalization is passed the left selector as well as the right one. The right one is
            // bound under the literal name "seletorDireito" rather than DescricaoParametroSeletor.
            SeletorDireito.Adicionar(container.Resolve<PainelTotalizacaoNfce>(new ParameterOverride("emissorService", EmissorService), new ParameterOverride("seletorDireito", SeletorDireito), new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaNotaFiscalConsumidorEletronica>(new ParameterOverride("emissorService", EmissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito), new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaNotaFiscalEletronica>(new ParameterOverride("emissorService", EmissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito), new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
            SeletorDireito.Adicionar(container.Resolve<PainelMenuAdministrativoPafNfce>(new ParameterOverride("emissorService", EmissorService), new ParameterOverride("seletorDireito", SeletorDireito)));

            SeletorDireito.Adicionar(container.Resolve<PainelRegistroAutorizacaoPagamentoPos>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelRegistroAutorizacaoPagamentoPix>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorDireito.Adicionar(container.Resolve<PainelResumoNfceEmitidaEmContingencia>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelInformacoesNfce>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            // The chain assumes the session has a selected profile whose company has a business
            // type. Combustivel and any unlisted type get the generic fiscal menu. Posto gets its
            // own menu plus fuel stock and manual fueling panels. Both restaurant types get the
            // restaurant menu and the open tables panel.
            switch (sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade.Tipo)
            {
                case RamoDeAtividade.Combustivel:
                    SeletorDireito.Adicionar(container.Resolve<PainelMenuFiscalPafNfce>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    break;
                case RamoDeAtividade.Posto:
                    SeletorDireito.Adicionar(container.Resolve<PainelMenuFiscalPafNfcePosto>(new ParameterOverride("emissorService", EmissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito), new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
                    SeletorDireito.Adicionar(container.Resolve<PainelEstoqueFisicoCombustivel>(new ParameterOverride("emissorService", EmissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelRegistroAbastecimentoDocumentoFiscalEletronicoManual>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    break;
                case RamoDeAtividade.Restaurante:
                    SeletorDireito.Adicionar(container.Resolve<PainelMenuFiscalPafNfceRestaurante>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelMesasAbertasPafNfce>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    break;
                case RamoDeAtividade.RestauranteBalcao:
                    SeletorDireito.Adicionar(container.Resolve<PainelMenuFiscalPafNfceRestaurante>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelMesasAbertasPafNfce>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    break;
                default:
                    SeletorDireito.Adicionar(container.Resolve<PainelMenuFiscalPafNfce>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    break;
            }

            // Selecting the fiscal document panel after every panel is registered leaves it as the
            // selected one.
            SeletorDireito.Selecionar<PainelDocumentoFiscal>();
        }

        public override string Descricao
        {
            get
            {
                // While offline, ConfiguracaoOffline is reloaded on every read of this property.
                // An offline type of 1 gives the normal label, and any other value gives the
                // contingency label.
                if (PdvEstadoOffline)
                    return ConfiguracaoOffline.Carregar().TipoEmissaoNotaFiscalConsumidorEletronicaOffline == 1 ? "PAF NFC-E com servidor Off-line" : "PAF NFC-E Contingência com servidor Off-line";

                // Online, TipoEmissao 1 gives the normal label; for example, a value of 2 gives
                // "PAF NFC-E Contingência".
                return TipoEmissao == 1 ? "PAF NFC-E" : "PAF NFC-E Contingência";
            }
        }
        public override void ConsultarStatus()
        {
            // If To returns null, the null-conditional call skips the status query without any
            // error.
            _emissorService.To<PafNfceService>()?.ConsultarStatusServico();
        }
    }
}
