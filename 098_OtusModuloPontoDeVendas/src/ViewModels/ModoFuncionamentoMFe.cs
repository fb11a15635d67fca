/*
 * Sets up the MF-E point-of-sale mode. The constructor resolves a fixed set of right-hand panels
 * from the Unity container and adds them to SeletorDireito, passing each one the shared emissor
 * service and the selectors it needs. A fuel-station panel is added only when the company's
 * activity is Posto, and then the fiscal-document panel is selected. Load starts the MF-E service
 * before the base load runs. Description, colour and image are constants.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ModoFuncionamentoMFe : ModoFuncionamentoBase
    {
        #region Atributos Privados

        /// <summary>
        /// Holds the same instance the base constructor receives, but typed as the MF-E interface
        /// so that Load can call Inicializar on it.
        /// </summary>
        private readonly IMFePontoVendaService _mfeService;

        #endregion

        #region Construtor

        public ModoFuncionamentoMFe(
            ISessaoService sessaoService,
            IMFePontoVendaService mfeService,
            IUnityContainer container)
            : base(mfeService, container, sessaoService)
        {
            _mfeService = mfeService;

            #region Paineis

            // Unity matches each ParameterOverride by constructor parameter name. If a panel's
            // constructor parameter is renamed, the override silently stops applying or resolution
            // fails at run time.
            SeletorDireito.Adicionar(container.Resolve<PainelTotalizacaoMFe>(new ParameterOverride("emissorService", EmissorService),
                                        new ParameterOverride("seletorDireito", SeletorDireito),
                                        new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaCupomFiscalEletronico>(new ParameterOverride("emissorService", EmissorService),
                                        new ParameterOverride(DescricaoParametroSeletor, SeletorDireito),
                                        new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
            SeletorDireito.Adicionar(container.Resolve<PainelMenuAdministrativo>(new ParameterOverride("emissorService", EmissorService),
                                        new ParameterOverride("seletorDireito", SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaKit>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaTipoDeVale>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelRegistroAutorizacaoPagamentoPos>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelRegistroAutorizacaoPagamentoPix>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            // The chain assumes a selected profile whose company has an activity type. Only Posto
            // adds a panel; every other type falls through and adds nothing.
            switch (sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade.Tipo)
            {
                case RamoDeAtividade.Posto:
                    {
                        SeletorDireito.Adicionar(container.Resolve<PainelRegistroAbastecimentoDocumentoFiscalEletronicoManual>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                        break;
                    }
            }

            // Runs after every addition, so the fiscal-document panel is the one shown when the
            // mode opens.
            SeletorDireito.Selecionar<PainelDocumentoFiscal>();

            #endregion
        }

        #endregion


        #region Propriedades implementadas

        public override string Descricao => "MF-E";
        public override ICor Cor => new Cor("#2E8B57");
        public override string NomeImagemPadraoPontoDeVenda => "imgMFe.png";

        #endregion

        public override void Load()
        {
            // The service is initialized before base.Load, so it is ready before the base load
            // runs.
            _mfeService.Inicializar();
            base.Load();
        }

    }
}
