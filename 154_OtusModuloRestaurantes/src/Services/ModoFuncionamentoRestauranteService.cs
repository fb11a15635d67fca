/*
 * Builds the two panel selectors of the restaurant screen and picks the panel each one starts on.
 * Every panel is resolved from the Unity container, with a selector passed in through a named
 * constructor parameter, and the title panel is added to both sides. The left side holds menu,
 * quick-menu, add-on, component and code-entry panels; the right side holds waiter, delivery,
 * table, person, search, transfer and account panels. All wiring happens in the constructor, so
 * every panel exists before either side is shown.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Microsoft.Practices.Unity;
using Otus.Modulo.Restaurantes.ViewModels.Paineis;
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Infraestrutura.ViewModels.Restaurante;

namespace Otus.Modulo.Restaurantes.Services
{
    public class ModoFuncionamentoRestauranteService
    {
        #region [Fields]
        /// <summary>
        /// Unity's ParameterOverride matches by constructor parameter name, so this must equal the
        /// panels' parameter name, e.g. PainelTransferir(IWService service, Seletor&lt;IPainel&gt;
        /// seletor).
        /// </summary>
        protected const string DescricaoParametroSeletor = "seletor";

        #endregion [Fields]

        #region [c'tor]
        public ModoFuncionamentoRestauranteService(IUnityContainer container)
        {
            SeletorEsquerdo = container.Resolve<Seletor<IPainel>>();
            SeletorDireito = container.Resolve<Seletor<IPainel>>();

            PainelTitulo = container.Resolve<IPainelTitulo>();

            SeletorEsquerdo.Adicionar(PainelTitulo);
            SeletorDireito.Adicionar(PainelTitulo);

            SeletorDireito.Adicionar(container.Resolve<PainelGarcom>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelEntregaRetirada>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelIndicarMesa>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorDireito.Adicionar(container.Resolve<PainelPessoa>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorDireito.Adicionar(container.Resolve<PainelPesquisarMesaConta>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelPesquisarUltimasMesaConta>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorDireito.Adicionar(container.Resolve<PainelInformarMesaConta>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelTransferir>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorEsquerdo.Adicionar(container.Resolve<PainelCardapioRetaguarda>(new ParameterOverride(DescricaoParametroSeletor, SeletorEsquerdo)));
            SeletorEsquerdo.Adicionar(container.Resolve<PainelMenuRapidoRetaguarda>(new ParameterOverride(DescricaoParametroSeletor, SeletorEsquerdo)));

            SeletorEsquerdo.Adicionar(container.Resolve<PainelCardapioAdicionaisRetaguarda>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorEsquerdo.Adicionar(container.Resolve<PainelMenuRapidoAdicionaisRetaguarda>(new ParameterOverride(DescricaoParametroSeletor, SeletorEsquerdo)));

            SeletorEsquerdo.Adicionar(container.Resolve<PainelComponentesRetaguarda>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorEsquerdo.Adicionar(container.Resolve<PainelComponentesMenuRapidoRetaguarda>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            // Panels that act on both sides get the right selector under a second parameter name,
            // seletorDireito, in addition to the one named seletor.
            SeletorEsquerdo.Adicionar(container.Resolve<PainelLancamentoCodigoRetaguarda>(new ParameterOverrides
            {
                { "seletorDireito", SeletorDireito },
                { DescricaoParametroSeletor, SeletorEsquerdo }
            }));

            SeletorDireito.Adicionar(container.Resolve<PainelMesaConta>(new ParameterOverrides
            {
                { "seletorDireito", SeletorDireito },
                { DescricaoParametroSeletor, SeletorEsquerdo }
            }));

            // If the configuration or its Saida section is absent the expression is null, not
            // true, so the regular menu panel becomes the left default.
            if (Infraestrutura.Models.DadosSistema.ConfiguracaoDto?.Saida?.UtilizarPainelMenuRapidoComoPadrao.Valor == true)
            {
                SeletorEsquerdo.Selecionar<PainelMenuRapidoBase>();
            }
            else
            {
                SeletorEsquerdo.Selecionar<PainelCardapioBase>();
            }

            // The right side always opens on the panel where a table or account number is entered.
            SeletorDireito.Selecionar<PainelInformarMesaConta>();
        }
        #endregion [c'tor]

        #region [Properties]

        public IPainelTitulo PainelTitulo { get; protected set; }
        /// <summary>
        /// Setters are protected, so only this class or subclasses can replace the selectors.
        /// </summary>
        public Seletor<IPainel> SeletorEsquerdo { get; protected set; }
        public Seletor<IPainel> SeletorDireito { get; protected set; }

        #endregion [Properties]
    }
}
