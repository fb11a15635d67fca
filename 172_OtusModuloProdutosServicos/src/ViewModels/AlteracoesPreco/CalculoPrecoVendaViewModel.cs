/*
 * Calculates sale prices for a selected price change. A selection parameter opens the
 * "CalculoPrecoVendaListaView" list and stores the chosen AlteracaoPrecoDto. Calculation is
 * allowed only once a real DTO has been chosen. It then sends that DTO, the selected filter code
 * and the filter references to the module service, and hands the resulting items to the callback
 * as an ItensVendaViewModel, with a loader shown throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Models;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco
{
    public class CalculoPrecoVendaViewModel : TipoViewModel
    {
        public CalculoPrecoVendaViewModel(IWService service, Action<ItensViewModel> callback)
            : base(service, callback)
        {
        }

        public AlteracaoPrecoDto AlteracaoPreco
        {
            get { return GetProperty(() => AlteracaoPreco); }
            set { SetProperty(() => AlteracaoPreco, value); }
        }

        /// <summary>
        /// A new parameter is built on every read. Its action only assigns the selection to
        /// AlteracaoPreco.
        /// </summary>
        public SelecaoCommandParameter<AlteracaoPrecoDto> FiltroCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<AlteracaoPrecoDto>("CalculoPrecoVendaListaView", alteracaoPreco =>
                {
                    AlteracaoPreco = alteracaoPreco;
                }, true);
            }
        }

        protected override bool PodeCalcularPreco(object arg)
        {
            // Both null and the AlteracaoPrecoDtoNull placeholder count as "nothing selected".
            return AlteracaoPreco.IsNotNull() && AlteracaoPreco.IsNot<AlteracaoPrecoDtoNull>();
        }

        protected override async Task CalcularPreco(object arg)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Calculando...");
                // The request combines the chosen change, Filtro.ItemSelecionado.Codigo and the
                // Referencia of every entry in Filtro.Filtros.Itens.
                var dto = await Service.Canal<IProdutoServicoModuleService, Task<IEnumerable<AlteracaoPrecoItemDto>>>(x => x.CalcularPrecoAsync(new FiltroAlteracaoDto
                {
                    AlteracaoPreco = AlteracaoPreco,
                    CodigoFiltro = Filtro.ItemSelecionado.Codigo,
                    ReferenciaFiltro = Filtro.Filtros.Itens.Select(f => f.Referencia)
                }));

                // In the form, the callback is CriarAbaItens, which replaces the items tab with
                // these results.
                Callback(new ItensVendaViewModel(dto));
            }
            finally
            {
                // Runs in finally, so the loader is hidden even when the service call throws.
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
