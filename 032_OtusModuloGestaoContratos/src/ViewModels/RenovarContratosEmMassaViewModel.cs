/*
 * Holds the search and editing state of the bulk renewal screen. A search pages through active
 * contracts 100 at a time, filtered by the chosen status and billing type. It drops cancelled
 * contracts and wraps each remaining one in a row view model. The months and percentage fields
 * then push a new end date and a new value into every row, and select-all sets the flag on every
 * row. The selected rows are the set the renewal window reads and renews.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.StatusContrato;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class RenovarContratosEmMassaViewModel : ViewModelDtoBase<GestaoContratoDto>, IViewModelPrincipal
    {
        public RenovarContratosEmMassaViewModel()
        {
            PesquisarCommand = new AsyncCommand(Pesquisar);

            var tiposContrato = new List<KeyValuePair<string, int>>();
            tiposContrato.Add(new KeyValuePair<string, int>("Todos", (int)TipoFaturamentoContrato.Todos));
            tiposContrato.Add(new KeyValuePair<string, int>(TipoFaturamentoContrato.Licenca.RetornarDescricao(), (int)TipoFaturamentoContrato.Licenca));
            tiposContrato.Add(new KeyValuePair<string, int>(TipoFaturamentoContrato.Manutencao.RetornarDescricao(), (int)TipoFaturamentoContrato.Manutencao));

            Tipos = new Lista<KeyValuePair<string, int>>();
            Tipos.Adicionar(tiposContrato);
            Tipos.PosicionarNoPrimeiro();

            Situacoes = new Lista<TipoStatusContrato>();
            Situacoes.Adicionar(new Valido());
            Situacoes.Adicionar(new VenceTrintaDias("30"));
            Situacoes.Adicionar(new Vencido());

            Situacoes.PosicionarNoPrimeiro();
        }

        public Lista<TipoStatusContrato> Situacoes { get; protected set; }
        public Lista<KeyValuePair<string, int>> Tipos { get; protected set; }

        /// <summary>
        /// Changing the months recomputes the end date of every loaded row. The callback runs only
        /// when the value actually changes.
        /// </summary>
        public int MesesProrrogacao
        {
            get { return GetProperty(() => MesesProrrogacao); }
            set { SetProperty(() => MesesProrrogacao, value, AplicarProrrogacaoDatas); }
        }

        private void AplicarProrrogacaoDatas()
        {
            // Before a list exists, Contratos is null, so the loop runs over an empty list and
            // does nothing.
            foreach (ContratoRenovacaoEmMassaViewModel contrato in Contratos?.Itens.ToListEmptyWhenNull() ?? new List<ContratoRenovacaoEmMassaViewModel>())
            {
                contrato.AplicarProrrogacao(MesesProrrogacao);
            }
        }

        public decimal ValorPercentual
        {
            get { return GetProperty(() => ValorPercentual); }
            set { SetProperty(() => ValorPercentual, value, AplicarReajusteValores); }
        }

        private void AplicarReajusteValores()
        {
            foreach (ContratoRenovacaoEmMassaViewModel contrato in Contratos?.Itens.ToListEmptyWhenNull() ?? new List<ContratoRenovacaoEmMassaViewModel>())
            {
                // Each row is recalculated from ValorOriginal, not from its current Valor.
                // Successive percentage changes therefore do not compound, and values edited by
                // hand in a row are overwritten.
                contrato.Valor = Calculos.CalcularAcrescimo(contrato.ValorOriginal, ValorPercentual).ArredondarParaDuasCasasDecimais();
            }
        }

        public Lista<ContratoRenovacaoEmMassaViewModel> Contratos
        {
            get { return GetProperty(() => Contratos); }
            set { SetProperty(() => Contratos, value); }
        }

        public bool SelecionarTodos
        {
            get { return GetProperty(() => SelecionarTodos); }
            set { SetProperty(() => SelecionarTodos, value, AplicarSelecaoTodos); }
        }

        /// <summary>
        /// This text is computed on every read. It refreshes in the view only when AtualizarSelecao
        /// raises its change notification.
        /// </summary>
        public string QuantidadeSelecionadosDescricao
        {
            get { return $"{ContratosSelecionados.Count()} de {Contratos?.Itens.Count() ?? 0} contrato(s) selecionado(s)"; }
        }

        /// <summary>
        /// This is a lazy filter, so each enumeration reads the current Selecionado flags. Callers
        /// that need a fixed set must copy it.
        /// </summary>
        public IEnumerable<ContratoRenovacaoEmMassaViewModel> ContratosSelecionados
        {
            get
            {
                if (!HelperObject.IsNull(Contratos))
                {
                    return Contratos.Itens.Where(x => x.Selecionado);
                }

                return Enumerable.Empty<ContratoRenovacaoEmMassaViewModel>();
            }
        }

        public ICommand PesquisarCommand { get; set; }

        private void AplicarSelecaoTodos()
        {
            foreach (ContratoRenovacaoEmMassaViewModel contrato in Contratos?.Itens.ToListEmptyWhenNull() ?? new List<ContratoRenovacaoEmMassaViewModel>())
            {
                // Each assignment that changes a row's flag fires that row's callback, so the
                // count text is refreshed once per changed row.
                contrato.Selecionado = SelecionarTodos;
            }
        }

        private void AtualizarSelecao()
        {
            RaisePropertyChanged(() => QuantidadeSelecionadosDescricao);
        }

        /// <summary>
        /// Fetches pages until one returns fewer than 100 contracts. For example, 250 results
        /// arrive as pages of 100, 100 and 50, and the loop stops after the third. With exactly 200
        /// results, a third, empty page is requested.
        /// </summary>
        private async Task Pesquisar()
        {
            try
            {
                ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Pesquisando contratos..."));
                var service = DadosSistema.GetService();
                var contratos = new List<GestaoContratoDto>();
                short pagina = 1;

                while (true)
                {
                    PesquisaDto pesquisaDto = ObterObjetoPesquisa(pagina, 100);
                    // A null Lista is treated as an empty page and ends the loop. The count
                    // checked below is taken after the OfType filter.
                    PaginaEntityDto paginaResultado = await service.Canal<IGestaoContratoModuleService, Task<PaginaEntityDto>>(
                        s => s.PesquisarAtivosAsync(pesquisaDto));

                    List<GestaoContratoDto> pagina100 = paginaResultado.Lista
                        .ToListEmptyWhenNull()
                        .OfType<GestaoContratoDto>()
                        .ToList();

                    contratos.AddRange(pagina100);

                    if (pagina100.Count < 100)
                    {
                        break;
                    }

                    pagina++;
                }

                // Cancelled contracts are removed here, after all pages have been read. Each row
                // gets AtualizarSelecao, so ticking it refreshes the count text.
                var viewModels = new Lista<ContratoRenovacaoEmMassaViewModel>();
                viewModels.Adicionar(contratos
                    .Where(x => !x.Cancelado)
                    .Select(x => new ContratoRenovacaoEmMassaViewModel(x, AtualizarSelecao)));

                Contratos = viewModels;

                // Contratos must be assigned first, because both apply methods iterate it. The
                // percentage is reapplied only when it is non-zero, since new rows already start
                // at their loaded value. The months are always applied so every new row gets its
                // NovaDataFinal.
                if (ValorPercentual != decimal.Zero)
                {
                    AplicarReajusteValores();
                }

                AplicarProrrogacaoDatas();
                // This callback runs only if SelecionarTodos was true. New rows start unselected
                // in any case, so the explicit refresh that follows updates the count.
                SelecionarTodos = false;
                AtualizarSelecao();
            }
            catch (Exception ex)
            {
                // If an error occurs while fetching pages, Contratos is never replaced and the
                // previous list stays on screen.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Builds the search for one page, restricted to active contracts with the selected status
        /// code and billing type. Pesquisar starts the page numbers at 1.
        /// </summary>
        private PesquisaDto ObterObjetoPesquisa(short pagina, short registrosPorPagina)
        {
            return new PesquisaDto()
            {
                Informacao = new PesquisaGestaoContratoDto()
                {
                    StatusContrato = new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto()
                    {
                        Codigo = Situacoes.ItemSelecionado.Codigo
                    },
                    TipoFaturamento = Tipos.ItemSelecionado.Value,
                    Ativo = true,
                    PesquisaAvancada = false
                },
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
        }

        /// <summary>
        /// Sets the initial state: 12 months, no adjustment and an empty list. The months and
        /// percentage setters run their callbacks over whatever list existed before it is replaced
        /// here.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            MesesProrrogacao = 12;
            ValorPercentual = decimal.Zero;
            Contratos = new Lista<ContratoRenovacaoEmMassaViewModel>();
            AtualizarSelecao();
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }

        /// <summary>
        /// The form and its tab are built around this same instance, so they share its state.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new RenovarContratosEmMassaFormulario(this);
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }
    }
}
