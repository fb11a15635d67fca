/*
 * Sets up the SAT working mode of the point of sale. The constructor resolves totalling,
 * electronic coupon search, administrative menu, kit search and voucher-type panels from the Unity
 * container, passing this mode's EmissorService and selectors as named overrides. It adds a
 * supply-registration panel only when the session's company works in the Posto activity, then
 * selects PainelDocumentoFiscal. Load starts the SAT service before the base loading.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Extension;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ModoFuncionamentoSat : ModoFuncionamentoBase
    {
        private readonly ISatService _satService;

        public ModoFuncionamentoSat(ISessaoService sessaoService,ISatService satService, IUnityContainer container)
            : base(satService, container, sessaoService)
        {
            // Kept separately because Load needs the ISatService-specific Inicializar, while the
            // base receives the same service only as the emitter.
            _satService = satService;
            // Override names must match the panel's constructor parameter names for the instances
            // given here to be used.
            SeletorDireito.Adicionar(container.Resolve<PainelTotalizacaoSat>(
                new ParameterOverride("emissorService", EmissorService),
                new ParameterOverride("seletorDireito", SeletorDireito),
                new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));

            SeletorDireito.Adicionar(container.Resolve<PainelBuscaCupomFiscalEletronico>(
                new ParameterOverride("emissorService", EmissorService),
                new ParameterOverride(DescricaoParametroSeletor, SeletorDireito),
                new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));

            SeletorDireito.Adicionar(container.Resolve<PainelMenuAdministrativo>(new ParameterOverride("emissorService", EmissorService),
                new ParameterOverride("seletorDireito", SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaKit>(
                new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorDireito.Adicionar(container.Resolve<PainelBuscaTipoDeVale>(
                new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            // The chain reads through session, selected profile, company and activity while the
            // object is being built, so a null anywhere in it throws.
            var ramoDeAtividade = sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade.Tipo;
            // For any other activity the supply-registration panel is never added to
            // SeletorDireito.
            if (ramoDeAtividade == RamoDeAtividade.Posto)
            {
                SeletorDireito.Adicionar(container.Resolve<PainelRegistroAbastecimentoDocumentoFiscalEletronicoManual>(
                    new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            }

            // Runs after every panel above, including the conditional one, has been added.
            SeletorDireito.Selecionar<PainelDocumentoFiscal>();
        }
        public override string Descricao => "SAT";
        public override ICor Cor => new Cor("#37474F");
        public override string NomeImagemPadraoPontoDeVenda => "imgSat.png";

        public override void Load()
        {
            // If Inicializar throws, base.Load is not reached.
            _satService.Inicializar();
            base.Load();
        }
    }
}
