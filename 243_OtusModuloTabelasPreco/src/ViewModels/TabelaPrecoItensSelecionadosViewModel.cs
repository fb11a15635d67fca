/*
 * Keeps a working list of selected price-table items and shows it in a paged grid that can be
 * searched, extended, trimmed and recalculated through a remote service. Two local lists move
 * together: _itens holds every row shown in the grid, and ItensTabelaPreco holds the
 * ItemTabelaPrecoDto entries that AtualizarDto writes back to the table. Both are keyed by
 * PrecoReferencia. Service results from adding or recalculating are merged into both lists by
 * RetornarListaComItensAlterados, which then reloads the grid. ProjectedAsViewModel must run
 * before any command, search or SetarItens, because it creates _itens, the combo boxes and the
 * grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Filtros;
using Otus.Modulo.TabelasPreco.ViewModels.Tipos;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.TabelasPreco.ViewModels
{
    public class TabelaPrecoItensSelecionadosViewModel : ViewModelDtoBase<TabelaPrecoDto>
    {
        #region Fields

        private readonly IWService _service;

        #endregion

        /// <summary>
        /// Every row currently selected, whatever search is active. Limpar rebuilds the grid from
        /// this list, and Pesquisar only filters it.
        /// </summary>
        private Lista<ItemTabelaPrecoPesquisaDto> _itens;

        public TabelaPrecoItensSelecionadosViewModel(IWService service, TabelaPrecoDto tabelaPrecoDto) : base(tabelaPrecoDto)
        {
            _service = service;
            AdicionarItensCommand = new AsyncCommand(AdicionarItens, PodeAdicionarItens);
            RemoverItensCommand = new AsyncCommand(RemoverItens, PodeRemoverItens);
            LimparCommand = new DelegateCommand(Limpar);
            PesquisarCommand = new DelegateCommand(Pesquisar, PodePesquisar);
            RecalcularItensCommand = new DelegateCommand(RecalcularItens, PodeRecalcularItens);
        }

        #region Properties

        public ICommand LimparCommand { get; set; }
        public ICommand PesquisarCommand { get; set; }
        public ICommand AdicionarItensCommand { get; set; }
        public ICommand RemoverItensCommand { get; set; }
        public ICommand RecalcularItensCommand { get; set; }

        #endregion

        #region Metodos

        public override void ProjectedAsViewModel()
        {
            // Builds the lists, combo boxes and grid. Each command and handler below reads them,
            // so none of it works before this runs.
            _itens = new Lista<ItemTabelaPrecoPesquisaDto>();

            BasesCalculoTabelaPreco = new Lista<KeyValuePair<string,BaseCalculoTabelaPreco>>();
            BasesCalculoTabelaPreco.Adicionar(HelperEnum.ObterParDeValores<BaseCalculoTabelaPreco>());
            // Preselects the calculation base whose enum value matches the one already stored on
            // the table's operation type.
            BasesCalculoTabelaPreco.Posicionar(x=>x.Value==Dto.TipoOperacao.BaseCalculoTabelaPreco);

            Filtro = new FiltroComboBoxViewModel(false, false);
            Tipo = new TipoComboBoxViewModel(Dto.TipoOperacao);
            // Seeds the static validation type with the initial selection, so ValidarPercentual
            // has a value before the user changes the combo.
            _tipo = Tipo.ItemSelecionado;

            Tipo.AlterouItemSelecionadoEvent += TipoOnAlterouItemSelecionadoEvent;

            // The page size is short.MaxValue (32767), so in practice every row fits on one page.
            Itens = new ItensPaginacao<ItemTabelaPrecoPesquisaDto, ItemTabelaPrecoViewModel>(short.MaxValue);
            Itens.AdicionouItemEvent += ItensOnAdicionouItemEvent;
        }

        private void TipoOnAlterouItemSelecionadoEvent(object sender, Tipo e)
        {
            _tipo = e;
        }

        /// <summary>
        /// Wires each new row view model so that editing its price or removing it is reflected in
        /// both backing lists.
        /// </summary>
        private void ItensOnAdicionouItemEvent(object sender, ItemTabelaPrecoViewModel itemTabelaPrecoViewModel)
        {
            itemTabelaPrecoViewModel.AlterouPrecoEvent += (o, dto) =>
                                                          {
                                                              AdicionarItensTabelaPreco(dto);
                                                          };
            itemTabelaPrecoViewModel.RemoverEvent += (o, dto) =>
                                                     {
                                                         RemoverItemTabelaPreco(dto);
                                                         // After a removal the grid is rebuilt from _itens,
                                                         // which also clears any active search text.
                                                         Limpar();
                                                     };


            RaisePropertyChanged(() => Itens);
        }

        /// <summary>
        /// Expects an entry with the same PrecoReferencia in both ItensTabelaPreco and _itens. It
        /// copies the edited price and item commission into each and then replaces the entry in
        /// place.
        /// </summary>
        private void AdicionarItensTabelaPreco(ItemTabelaPrecoDto itemTabelaPrecoDto)
        {
            var itemTabelaPreco = ItensTabelaPreco.Itens.FirstOrDefault(x => x.PrecoReferencia == itemTabelaPrecoDto.PrecoReferencia);
            itemTabelaPreco.Preco = itemTabelaPrecoDto.Preco;
            itemTabelaPreco.PercentualComissaoItem = itemTabelaPrecoDto.PercentualComissaoItem;
            ItensTabelaPreco.Substituir(x=>x.PrecoReferencia == itemTabelaPreco.PrecoReferencia,itemTabelaPreco);
            var itemTabelaPrecoPesquisaDto = _itens.Itens.FirstOrDefault(x => x.PrecoReferencia == itemTabelaPrecoDto.PrecoReferencia);
            itemTabelaPrecoPesquisaDto.Preco = itemTabelaPrecoDto.Preco;
            itemTabelaPrecoPesquisaDto.PercentualComissaoItem = itemTabelaPrecoDto.PercentualComissaoItem;
            _itens.Substituir(x=>x.PrecoReferencia == itemTabelaPreco.PrecoReferencia,itemTabelaPrecoPesquisaDto);
            RaisePropertyChanged(() => InformacaoPesquisa);
        }

        /// <summary>
        /// Drops the entry with the same PrecoReferencia from both lists. It does not touch the
        /// grid; callers refresh it with Limpar.
        /// </summary>
        private void RemoverItemTabelaPreco(ItemTabelaPrecoPesquisaDto dto)
        {
            var item = _itens.Itens.FirstOrDefault(x => x.PrecoReferencia == dto.PrecoReferencia);
            _itens.Remover(item);
            var itemTabelaPreco = ItensTabelaPreco.Itens.FirstOrDefault(x => x.PrecoReferencia == dto.PrecoReferencia);
            ItensTabelaPreco.Remover(itemTabelaPreco);
        }

        /// <summary>
        /// Acts only when the target is a TabelaPrecoDto, and sets its Itens to the current
        /// ItensTabelaPreco entries.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (((object)dto as TabelaPrecoDto).IsNull()) return;
            
            ((TabelaPrecoDto)((object)dto)).Itens = ItensTabelaPreco.Itens;
        }

        /// <summary>
        /// Collects every row's pendencies into one array. If the grid does not exist yet, the
        /// result is an empty array.
        /// </summary>
        public override string[] Pendencies => Itens?.Data.SelectMany(x => x.Pendencies).ToArray() ?? new string[] {};

        /// <summary>
        /// The entries saved with the table, kept in step with _itens by PrecoReferencia.
        /// </summary>
        public Lista<ItemTabelaPrecoDto> ItensTabelaPreco { get; protected set; } = new Lista<ItemTabelaPrecoDto>();

        public FiltroComboBoxViewModel Filtro
        {
            get { return GetProperty(() => Filtro); }
            set { SetProperty(() => Filtro, value); }
        }

        public TipoComboBoxViewModel Tipo
        {
            get { return GetProperty(() => Tipo); }
            set { SetProperty(() => Tipo, value); }
        }

        [CustomValidation(typeof(TabelaPrecoItensSelecionadosViewModel), nameof(ValidarPercentual), ErrorMessage = "O campo 'Percentual' é inválido.")]
        public decimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            set { SetProperty(() => Percentual, value); }
        }

        [CustomValidation(typeof(TabelaPrecoItensSelecionadosViewModel), nameof(ValidarPercentual), ErrorMessage = "O campo 'Percentual Comissão' é inválido.")]
        public decimal PercentualComissaoItem
        {
            get { return GetProperty(() => PercentualComissaoItem); }
            set { SetProperty(() => PercentualComissaoItem, value); }
        }

        /// <summary>
        /// Static, so every instance shares one value, and it holds whichever type was set last.
        /// The static validator below needs it because it has no instance to read from.
        /// </summary>
        private static Tipo _tipo;

        /// <summary>
        /// For any type other than Acrescimo, the value must be in [0, 100). For Acrescimo, it only
        /// has to be non-negative. Example: 100 fails under Desconto but passes under Acrescimo,
        /// and -1 fails under both.
        /// </summary>
        public static ValidationResult ValidarPercentual(object value, ValidationContext context)
        {
	        if (!_tipo.Is<Acrescimo>())
	        {
		        return (decimal) value >= 0 && (decimal) value < 100
					? ValidationResult.Success
			        : new ValidationResult(string.Empty);
	        }
			return (decimal)value >= 0
					? ValidationResult.Success
					: new ValidationResult(string.Empty);
		}
		public Lista<KeyValuePair<string, BaseCalculoTabelaPreco>> BasesCalculoTabelaPreco
        {
            get { return GetProperty(() => BasesCalculoTabelaPreco); }
            set { SetProperty(() => BasesCalculoTabelaPreco, value); }
        }

        /// <summary>
        /// Adding is enabled as soon as the filter holds at least one reference.
        /// </summary>
        private bool PodeAdicionarItens() => Filtro.Filtros.Itens
            .Select(f => f.Referencia)
            .Any();

        private async Task AdicionarItens()
        {
            ThreadPrincipal.Executar(() =>
                                     {
                                         LoaderProcessoService.MostrarLoader("Calculando...");
                                     });

            // The query carries the chosen filter code and references, both percentages and a
            // detached table DTO that describes the operation currently chosen on screen.
            await _service.Canal<ITabelaPrecoModuleService, Task<IEnumerable<ItemTabelaPrecoPesquisaDto>>>(x => x.PesquisarItensSelecionadosTabelaPreco(new FiltroTabelaPrecoDto
            {
                CodigoFiltro = Filtro.ItemSelecionado.Codigo,
                ReferenciaFiltro = Filtro.Filtros.Itens.Select(f=> f.Referencia),
                Percentual = Percentual,
                PercentualComissaoItem = PercentualComissaoItem,
                TabelaPrecoDto = CriarTabelaPrecoDto()
            })).ContinueWith(task =>
                             {
                                 if (task.IsFaulted)
                                 {
                                     task.Exception.ShowLastException();
                                     ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                                     return;
                                 }

                                 var recalcular = true;
                                 if (ItensTabelaPreco.Itens.Any())
                                 {
                                     // The replace question is only asked when entries already
                                     // exist. With an empty list, every result is new and
                                     // recalcular stays true.
                                     recalcular = DialogoFactory.MostrarDialogoSimNao("Substituir o item caso ele já exista na lista?") == MessageBoxResult.Yes;
                                 }

                                 // This runs in the continuation, off the UI thread, which is why
                                 // the loader and grid updates inside go through ThreadPrincipal.
                                 RetornarListaComItensAlterados(recalcular, task.Result);

                                 ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                             });
        }

        /// <summary>
        /// Builds a new DTO rather than sending Dto. It copies only the description and commission,
        /// and takes the operation type from the current combo selections and Percentual, not from
        /// Dto.TipoOperacao.
        /// </summary>
        private TabelaPrecoDto CriarTabelaPrecoDto()
        {
            var tipoOperacao =  new TipoOperacaoDto
            {
                Desconto = Tipo.ItemSelecionado.Is<Desconto>(),
                Percentual = Percentual,
                BaseCalculoTabelaPreco = BasesCalculoTabelaPreco.ItemSelecionado.Value
            };
            var tabelaPrecoDto = new TabelaPrecoDto()
            {
                Descricao = Dto.Descricao,
                PercentualComissao = Dto.PercentualComissao,
                TipoOperacao = tipoOperacao
            };
            return tabelaPrecoDto;
        }

        /// <summary>
        /// Merges service results by PrecoReferencia. A reference not yet present is added to both
        /// lists with the current operation settings. A reference already present is overwritten
        /// only when recalcular is true. Example: with A and B present, results B and C, and
        /// recalcular false, C is added and B stays unchanged.
        /// </summary>
        private void RetornarListaComItensAlterados(bool recalcular, IEnumerable<ItemTabelaPrecoPesquisaDto> resultado)
        {
            // Works on a copy, so _itens keeps its old contents until the merge is complete.
            var itens = new Lista<ItemTabelaPrecoPesquisaDto>(_itens.Itens);
            foreach (var item in resultado)
            {
                var itemTabelaPreco = ItensTabelaPreco.Itens.FirstOrDefault(y => y.PrecoReferencia.Equals(item.PrecoReferencia));
                if (itemTabelaPreco.IsNull())
                {
                    ItensTabelaPreco.Adicionar(new ItemTabelaPrecoDto {Preco = item.Preco,PrecoReferencia = item.PrecoReferencia,
						TipoOperacao = new TipoOperacaoDto
						{
							Desconto = Tipo.ItemSelecionado.Is<Desconto>(),
							Percentual = Percentual,
							BaseCalculoTabelaPreco = BasesCalculoTabelaPreco.ItemSelecionado.Value
						},
						PercentualComissaoItem = item.PercentualComissaoItem
					});
                    itens.Adicionar(item);
                }
                else if (recalcular)
                {
                    // The same existing DTO is updated and then substituted, so the saved entry
                    // and the grid row carry the new price and commission.
                    itemTabelaPreco.Preco = item.Preco;
                    itemTabelaPreco.PercentualComissaoItem = item.PercentualComissaoItem;

                    ItensTabelaPreco.Substituir(x=>x.PrecoReferencia == item.PrecoReferencia,itemTabelaPreco);
                    itens.Substituir(x=> x.PrecoReferencia.Equals(item.PrecoReferencia),item);
                }
            }

            _itens.Limpar();
            // Refills _itens without raising collection-changed; only the grid reload below
            // notifies the view.
            _itens.AdicionarSemEventoCollectionChanged(itens.Itens, true);

            // The grid is bound to the view, so it is cleared and refilled on the UI thread.
            ThreadPrincipal.Executar(() =>
                                     {
                                         Itens.Limpar();
                                         Itens.Adicionar(itens.Itens);
                                     });
        }

        /// <summary>
        /// Succeeds when there is no grid or no records, and otherwise requires every row view
        /// model to be valid.
        /// </summary>
        public static ValidationResult ValidarItens(object value, ValidationContext context)
        {
            var itens = value as ItensPaginacao<ItemTabelaPrecoPesquisaDto, ItemTabelaPrecoViewModel>;
            if (itens.IsNull()) return ValidationResult.Success;
            if (itens.TotalRegistros <= 0) return ValidationResult.Success;
			return itens.Data.All(x => x.Valido) ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        [CustomValidation(typeof(TabelaPrecoItensSelecionadosViewModel), nameof(ValidarItens), ErrorMessage = "Itens inválidos.")]
        public ItensPaginacao<ItemTabelaPrecoPesquisaDto, ItemTabelaPrecoViewModel> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// Needs both the grid and its data to exist. An empty grid counts as valid, because All
        /// over no rows is true.
        /// </summary>
        public override bool Valido => Itens?.Data?.All(x => x.Valido) == true;

        /// <summary>
        /// Removing also needs at least one selected row, in addition to the filter references that
        /// adding requires.
        /// </summary>
        private bool PodeRemoverItens() => Filtro.Filtros.Itens
            .Select(f => f.Referencia)
            .Any() && _itens.Itens.Any();

        /// <summary>
        /// Runs the same query that adding uses, without the item commission, and removes every
        /// returned reference from both lists.
        /// </summary>
        private async Task RemoverItens()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Calculando...");

                IEnumerable<ItemTabelaPrecoPesquisaDto> itens = await _service.Canal<ITabelaPrecoModuleService, Task<IEnumerable<ItemTabelaPrecoPesquisaDto>>>(x => x.PesquisarItensSelecionadosTabelaPreco(new FiltroTabelaPrecoDto()
                {
                    CodigoFiltro = Filtro.ItemSelecionado.Codigo,
                    ReferenciaFiltro = Filtro.Filtros.Itens.Select(f => f.Referencia),
                    Percentual = Percentual,
                    TabelaPrecoDto = CriarTabelaPrecoDto()
                }));

                // A returned reference that is not in the lists is passed to
                // RemoverItemTabelaPreco as well, where FirstOrDefault yields null.
                foreach (var item in itens)
                    RemoverItemTabelaPreco(item);

                Limpar();
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Resets any search and shows every row in _itens again. When the text was non-empty,
        /// clearing it triggers OnInformacaoPesquisa, which calls Limpar once more. That inner call
        /// finds the text already empty, so it does not recurse further.
        /// </summary>
        public virtual void Limpar()
        {
            InformacaoPesquisa = string.Empty;
            Itens.Limpar();
            Itens.Adicionar(_itens.Itens);
        }

        /// <summary>
        /// Searching is enabled only while the grid holds records.
        /// </summary>
        private bool PodePesquisar() => Itens.NumeroRegistros > 0;

        /// <summary>
        /// Searches only within _itens. A match on the internal code takes priority over a match on
        /// the description, and if neither matches, the grid is left empty.
        /// </summary>
        private void Pesquisar()
        {
            if (string.IsNullOrEmpty(InformacaoPesquisa)) return;

            Itens.Limpar();
            // Compares the whole code, ignoring case and diacritics. Example: the text "CAFE"
            // matches the code "café" but not "café2".
            IEnumerable<ItemTabelaPrecoPesquisaDto> linhas = _itens.Itens.Where(i => i.ProdutoServicoCodigoInterno.RemoveDiacritics().ToLower().Equals(InformacaoPesquisa.RemoveDiacritics().ToLower()));
            if (linhas.Any())
            {
                Itens.Adicionar(linhas);
                return;
            }

            // Falls back to a substring match on the description with the same normalisation.
            IEnumerable<ItemTabelaPrecoPesquisaDto> descLinhas = _itens.Itens.Where(i => i.ProdutoServicoDescricao.RemoveDiacritics().ToLower().Contains(InformacaoPesquisa.RemoveDiacritics().ToLower()));
            if (descLinhas.Any())
                Itens.Adicionar(descLinhas);
        }

        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value, OnInformacaoPesquisa); }
        }

        private void OnInformacaoPesquisa()
        {
            if (string.IsNullOrEmpty(InformacaoPesquisa))
            {
                Limpar();
            }
        }

        public bool PodePesquisarFiltro
        {
            get { return GetProperty(() => PodePesquisarFiltro); }
            set { SetProperty(() => PodePesquisarFiltro, value); }
        }
        /// <summary>
        /// Loads existing rows into _itens without notifying the view. It updates neither the grid
        /// nor ItensTabelaPreco.
        /// </summary>
        public void SetarItens(IEnumerable<ItemTabelaPrecoPesquisaDto> itens)
        {
            _itens.AdicionarSemEventoCollectionChanged(itens, true);
        }

        /// <summary>
        /// Returns false until ProjectedAsViewModel has created _itens. With no rows it returns
        /// true, because All over an empty list is true.
        /// </summary>
        private bool PodeRecalcularItens() => _itens?.Itens.All(x => x.TipoOperacao.IsExactlyObject<TipoOperacaoDto>()) == true;

        /// <summary>
        /// Recalculates every row on the server from the table's Id and then merges the results
        /// with replacement forced, so manual price edits are overwritten.
        /// </summary>
        private async void RecalcularItens()
        {
            if (DialogoFactory.MostrarDialogoSimNao("O recalculo será efetuado com base no percentual registrado no momento do lançamento. Todos os itens serão atualizados, incluindo aqueles que tiveram alteração de preço manualmente. Deseja continuar?") != MessageBoxResult.Yes) return;

            // The grid is emptied before the call, and the merge refills it when the call
            // succeeds.
            Itens.Limpar();

            ThreadPrincipal.Executar(() =>
                                     {
                                         LoaderProcessoService.MostrarLoader("Recalculando...");
                                     });
            // The continuation runs off the UI thread. On failure it only reports the error and
            // hides the loader, so the grid stays empty.
            await _service.Canal<ITabelaPrecoModuleService, Task<IEnumerable<ItemTabelaPrecoPesquisaDto>>>(x => x.RecalcularItensSelecionadosTabelaPreco(Dto.Id))
                          .ContinueWith(task =>
                                        {
                                            if (task.IsFaulted)
                                            {
                                                task.Exception.ShowLastException();
                                                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                                                return;
                                            }

                                            RetornarListaComItensAlterados(true, task.Result);

                                            ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                                        });
            RecuperarFoco();
        }

        #endregion
        /// <summary>
        /// Detaches both handlers that ProjectedAsViewModel attached, then disposes the grid before
        /// the base class.
        /// </summary>
        public override void Dispose()
        {
            Tipo.AlterouItemSelecionadoEvent -= TipoOnAlterouItemSelecionadoEvent;
            Itens.AdicionouItemEvent -= ItensOnAdicionouItemEvent;

            Itens.Dispose();

            base.Dispose();
        }
    }
}
