/*
 * Assembles the configuration form from tab view models that all share one configuration DTO and
 * its client part. The General tab always comes first; the Financial, Entry and Exit tabs depend
 * on the licensed edition; other tabs are added by separate license and segment checks, and the
 * ordered list is handed to the base form.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Windows;
using Otus.Infraestrutura.Models;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    /// <summary>
    /// Builds the tabs for the licensed edition. The first match in Comercial, ZenriZoMEI,
    /// Gerencial order decides; anything else gets the administrator variants.
    /// </summary>
    public class ConfiguracaoFormulario : FormularioEntity<ConfiguracaoDto>
    {
        public ConfiguracaoFormulario(ConfiguracaoDto dto) : base(dto)
        {
            // Tab order follows the order of the Add calls: General, Financial when present,
            // Entry, Exit, Auxiliary, Industry, Peripherals, E-commerce, Automation, Self-service.
            var abas = new List<IAbaViewModelBase>()
            {
                new GeralAbaViewModel(new GeralViewModel(base.Dto, AgendadorDeTarefas.Criar(), base.Dto.ConfiguracaoClient))
            };

            // Starts as null because the ZenriZoMEI branch assigns no financial view model, which
            // leaves that edition without a Financial tab; the other two are assigned in every
            // branch.
            IViewModelDtoBase financeiroViewModel = null;
            IViewModelDtoBase saidaViewModel;
            IViewModelDtoBase entradaViewModel;

            if (DadosSistema.PodeExecutarFuncao(typeof(Comercial)))
            {
                financeiroViewModel = new FinanceiroVersaoComercialViewModel(base.Dto, base.Dto.ConfiguracaoClient);
                saidaViewModel = new SaidaVersaoComercialViewModel(base.Dto, base.Dto.ConfiguracaoClient);
                entradaViewModel = new EntradaVersaoComercialViewModel(base.Dto);

            }
            else if (DadosSistema.PodeExecutarFuncao(typeof(ZenriZoMEI)))
            {
                saidaViewModel = new SaidaVersaoComercialViewModel(base.Dto, base.Dto.ConfiguracaoClient);
                entradaViewModel = new EntradaVersaoComercialViewModel(base.Dto);
            }
            else if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial)))
            {
                financeiroViewModel = new FinanceiroVersaoGerencialViewModel(base.Dto, base.Dto.ConfiguracaoClient);
                saidaViewModel = new SaidaVersaoGerencialViewModel(base.Dto, base.Dto.ConfiguracaoClient);
                entradaViewModel = new EntradaVersaoGerencialViewModel(base.Dto);
            }
            else
            {
                financeiroViewModel = new FinanceiroVersaoAdministradorViewModel(base.Dto, base.Dto.ConfiguracaoClient);
                saidaViewModel = new SaidaVersaoAdministradorViewModel(base.Dto, base.Dto.ConfiguracaoClient);
                entradaViewModel = new EntradaVersaoAdministradorViewModel(base.Dto);
            }

            if (financeiroViewModel.IsNotNull())
                abas.Add(new FinanceiroAbaViewModel(financeiroViewModel));

            abas.Add(new EntradaAbaViewModel(entradaViewModel));
            abas.Add(new SaidaAbaViewModel(saidaViewModel));
            // Cashback validity days fall back to 0 when the General section or its value is
            // missing.
            abas.Add(new AuxiliarAbaViewModel(new AuxiliarViewModel(base.Dto.Auxiliar, base.Dto.ConfiguracaoClient, base.Dto.Geral?.DiasValidadeCashback?.Valor ?? 0)));

            // The Industry tab is checked independently of the edition chain above, so it can
            // appear alongside any edition variant.
            if (DadosSistema.PodeExecutarFuncao(typeof(AdministradorIndustria)))
            {
                abas.Add(new IndustriaAbaViewModel(new IndustriaViewModel(base.Dto)));
            }

            abas.Add(new PerifericoAbaViewModel(new PerifericoViewModel(base.Dto.ConfiguracaoClient)));
            abas.Add(new EcommerceAbaViewModel(new EcommerceViewModel(base.Dto)));

            if (DadosSistema.IsGerencial)
            {
                abas.Add(new AutomacaoAbaViewModel(new AutomacaoViewModel(base.Dto.Automacao, base.Dto.ConfiguracaoClient)));
            }

            // Automation and restaurant self-service tabs each depend on their own system flag, so
            // both, either or neither may be added.
            if (DadosSistema.IsRestauranteOuHotel)
            {
                abas.Add(new AutoatendimentoRetauranteAbaViewModel(new AutoatendimentoRestauranteViewModel(base.Dto, base.Dto.ConfiguracaoClient)));
            }

            AdicionarAbasConfiguracao(abas);
        }

        /// <summary>
        /// Copies the list into an array for the base call that registers the tabs.
        /// </summary>
        private void AdicionarAbasConfiguracao(IEnumerable<IAbaViewModelBase> abas)
        {
            AdicionarProjetarAbas(abas.ToArray());
        }
    }
}
