/*
 * Sets up the manual-note point-of-sale mode. The constructor adds three right-hand panels,
 * resolved from Unity with the emissor service and selectors as named overrides, and selects the
 * fiscal-document panel. Description, colour and image are constants. Habilitado is overridden
 * with stored state that only HabilitarModoFuncionamento changes from outside the class hierarchy.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ModoFuncionamentoNotaManual : ModoFuncionamentoBase
    {
        public ModoFuncionamentoNotaManual(ISessaoService sessaoService, INotaManualService notaManualService, IUnityContainer container) :
            base(notaManualService, container, sessaoService)
        {
            SeletorDireito.Adicionar(container.Resolve<PainelTotalizacaoNotaManual>(new ParameterOverride("emissorService", EmissorService),
                new ParameterOverride(DescricaoParametroSeletor, SeletorDireito), new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
            SeletorDireito.Adicionar(container.Resolve<PainelMenuAdministrativo>(new ParameterOverride("emissorService", EmissorService),
                new ParameterOverride("seletorDireito", SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaKit>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            // Runs after the additions, so the fiscal-document panel is shown first.
            SeletorDireito.Selecionar<PainelDocumentoFiscal>();
        }

        #region Propriedades implementadas

        public override string Descricao => "NOTA MANUAL";
        public override ICor Cor => new Cor("#4E5F63");
        public override string NomeImagemPadraoPontoDeVenda => "imgNotaManual.png";

        /// <summary>
        /// The value is stored through GetProperty/SetProperty, keyed by the property expression.
        /// The setter is protected, so outside callers must use HabilitarModoFuncionamento.
        /// </summary>
        public override bool Habilitado
        {
            get { return GetProperty(() => Habilitado); }
            protected set { SetProperty(() => Habilitado, value); }
        }

        #endregion

        public void HabilitarModoFuncionamento(bool habilitar)
        {
            // Passes the flag straight to the property setter, with no further checks.
            Habilitado = habilitar;
        }
    }

}
