/*
 * List screen for price-cost records, built on the generic list base from the session and from
 * separate providers for active and inactive entries.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.CalculosPrecoCusto.Views;
using IWService = MelriRa.Infrastructure.Crosscutting.Interfaces.IWService;

namespace Otus.Modulo.CalculosPrecoCusto.ViewModels
{
    public class CalculoPrecoCustoListaViewModel
        : ListaEntity<CalculoPrecoCustoDto, CalculoPrecoCustoViewModel, ICalculoPrecoCustoModuleService, CalculoPrecoCusto>
    {
        /// <summary>
        /// The base receives the type names of the add and update views, which are the names the
        /// module registers for navigation. Renaming either view class therefore also changes the
        /// navigation target.
        /// </summary>
        public CalculoPrecoCustoListaViewModel(ISessao sessao, IEntityAtivos<CalculoPrecoCustoDto, ICalculoPrecoCustoModuleService> ativos, IEntityInativos<CalculoPrecoCustoDto, ICalculoPrecoCustoModuleService> inativos)
            : base(sessao, typeof(CalculoPrecoCustoFichaAdicionarView).Name, typeof(CalculoPrecoCustoFichaAtualizarView).Name, ativos, inativos)
        {
        }
    }
}
