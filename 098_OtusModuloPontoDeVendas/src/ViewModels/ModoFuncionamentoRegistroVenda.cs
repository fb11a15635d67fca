/*
 * Sets up the sales-register working mode. The constructor resolves its right-hand panels from the
 * Unity container, passing the shared emitter service and selectors by parameter name. It skips
 * the kit-search panel when DadosSistema.IsSistemaZenriZoMEI is true and starts on
 * PainelDocumentoFiscal. Load runs the base loading first and then initializes the emitter.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ModoFuncionamentoRegistroVenda : ModoFuncionamentoBase
    {
        /// <summary>
        /// The IRegistroVendaService goes to the base constructor as its emitter argument.
        /// </summary>
        public ModoFuncionamentoRegistroVenda(IRegistroVendaService emissorService, IUnityContainer container, ISessaoService sessaoService) : base(emissorService, container, sessaoService)
        {
            SeletorDireito.Adicionar(container.Resolve<PainelTotalizacaoRegistroVenda>(new ParameterOverrides { { "emissorService", EmissorService }, { "seletorDireito", SeletorDireito }, { "seletorEsquerdo", SeletorEsquerdo } }));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaRegistroVenda>(new ParameterOverrides { { "emissorService", EmissorService }, { DescricaoParametroSeletor, SeletorDireito } }));
            SeletorDireito.Adicionar(container.Resolve<PainelMenuAdministrativo>(new ParameterOverrides { { "emissorService", EmissorService }, { "seletorDireito", SeletorDireito } }));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaTipoDeVale>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            // PainelBuscaKit is the only panel whose registration depends on a condition.
            if (!DadosSistema.IsSistemaZenriZoMEI)
                SeletorDireito.Adicionar(container.Resolve<PainelBuscaKit>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            // PainelDocumentoFiscal is not added here, so it is expected to be in SeletorDireito
            // already when selected.
            SeletorDireito.Selecionar<PainelDocumentoFiscal>();
        }

        public override void Load()
        {
            base.Load();
            // Runs after base.Load on every call, so the emitter is initialized each time the mode
            // loads, not once at construction.
            EmissorService.InicializarEmissor();
        }

        public override string Descricao
        {
            get { return "REGISTRO VENDA"; }
        }

        public override ICor Cor
        {
            get { return new Cor("#4682B4"); }
        }

        public override string NomeImagemPadraoPontoDeVenda
        {
            get { return "imgRegistroVenda.png"; }
        }
    }
}
