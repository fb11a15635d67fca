/*
 * Sets up the manual-note working mode of the point of sale. The constructor resolves its panels
 * from the Unity container, passing this mode's EmissorService and selectors as named constructor
 * overrides, and adds them to SeletorDireito. An emitter error re-enables the mode and returns the
 * right selector with VoltarTudo; PainelDocumentoFiscal is selected last. Habilitado notifies
 * bindings and can be switched from outside through HabilitarModoFuncionamento.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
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
    public class ModoFuncionamentoNotaManualPosto : ModoFuncionamentoBase
    {
        public ModoFuncionamentoNotaManualPosto(ISessaoService sessaoService,
            INotaManualService notaManualService, IUnityContainer container) : base(notaManualService, container,
            sessaoService)
        {
            // Each ParameterOverride name is matched against the resolved panel's constructor
            // parameter names, which lets the panel receive this mode's EmissorService and
            // selector instances.
            SeletorDireito.Adicionar(container.Resolve<PainelTotalizacaoNotaManualPosto>(new ParameterOverride("emissorService", EmissorService),
                new ParameterOverride(DescricaoParametroSeletor, SeletorDireito),
                new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));

            SeletorDireito.Adicionar(container.Resolve<PainelRegistroAbastecimentoNotaFiscalManual>(
                new ParameterOverride("seletorEsquerdo", SeletorEsquerdo),
                new ParameterOverride("seletorDireito", SeletorDireito)));

            // The subscription is not disposed in this class, so it lasts as long as the
            // EmissorService's stream keeps it.
            EmissorService.WhenEmissorErroEvent.Subscribe(x =>
            {
                Habilitado = true;
                SeletorDireito.VoltarTudo();
            });

            SeletorDireito.Adicionar(container.Resolve<PainelMenuAdministrativo>(new ParameterOverride("emissorService", EmissorService),
                new ParameterOverride("seletorDireito", SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaKit>(
                new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            // Runs after all the Adicionar calls above.
            SeletorDireito.Selecionar<PainelDocumentoFiscal>();
        }

        public override string Descricao => "NOTA MANUAL";

        /// <summary>
        /// Each read creates a new Cor instance.
        /// </summary>
        public override ICor Cor => new Cor("#4E5F63");

        public override string NomeImagemPadraoPontoDeVenda => "imgNotaManual.png";

        /// <summary>
        /// Storing through GetProperty and SetProperty lets bindings see changes made by the error
        /// handler and by HabilitarModoFuncionamento.
        /// </summary>
        public override bool Habilitado
        {
            get { return GetProperty(() => Habilitado); }
            protected set
            {
                SetProperty(() => Habilitado, value);
            }
        }

        public void HabilitarModoFuncionamento(bool habilitar) => Habilitado = habilitar;
    }
}
