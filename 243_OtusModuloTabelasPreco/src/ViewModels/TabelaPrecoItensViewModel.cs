/*
 * Backs the items grid of a price table. It pages search results from the module service into an
 * ItensPaginacao and keeps a separate list of items whose price the user edited. Those edits are
 * laid over every page fetched, so they survive paging and new searches. ProjectedAsViewModel must
 * run before searching or clearing, because it creates Itens and wires its page-end and item-added
 * events, which Dispose later unhooks. AtualizarDto hands the edited items and the recalculation
 * flag to the table DTO being saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TabelasPreco.ViewModels
{
    public class TabelaPrecoItensViewModel : ViewModelDtoBase<TabelaPrecoDto>
    {
        private readonly IWService _service;

        /// <summary>
        /// Holds edited items only, at most one per PrecoReferencia. AdicionarItensTabelaPreco
        /// replaces the whole list on each edit, and AtualizarDto copies it into the saved DTO.
        /// </summary>
        public IEnumerable<ItemTabelaPrecoDto> ItensTabelaPreco { get; protected set; } = new List<ItemTabelaPrecoDto>();

        public TabelaPrecoItensViewModel(IWService service, TabelaPrecoDto tabelaPrecoDto) : base(tabelaPrecoDto)
        {
            _service = service;
            // A transient DTO is replaced by a fresh one with an empty TipoOperacao, so
            // PodePesquisar can read Percentual, and with Recalcular set to true.
            TabelaPrecoDto = tabelaPrecoDto.IsTransient()
                ? new TabelaPrecoDto
                {
                    TipoOperacao = new TipoOperacaoDto(),
                    Recalcular = true
                }
                : tabelaPrecoDto;

            LimparCommand = new DelegateCommand(Limpar);
            PesquisarCommand = new DelegateCommand<short>(Pesquisar, PodePesquisar);
        }

        private bool PodePesquisar(short arg)
        {
            // Searching is disabled only while the operation type percentage is negative; zero is
            // allowed.
            return TabelaPrecoDto.TipoOperacao.Percentual >= 0;
        }

        private void Pesquisar(short pagina)
        {
            try
            {
                // Blocks on the service Task through Result, so a failed call surfaces as an
                // exception that the catch below shows.
                var resultado = _service.Canal<ITabelaPrecoModuleService, Task<PaginaEntityDto>>(
                    service => service.PesquisarItensTabelaPreco(TabelaPrecoDto, InformacaoPesquisa, pagina,
                        Itens.RegistrosPorPagina)).Result;

                // Runs before the page is added, so the grid shows the user's edited prices
                // instead of the stored ones.
                RetornarListaComItensAlterados(resultado);

                // Adding to Itens is marshalled to the main thread.
                ThreadPrincipal.Executar(() => Itens.Adicionar(resultado));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Matches each result row to an edited item by PrecoReferencia and copies its Preco and
        /// PercentualComissaoItem onto the row. Rows with no match keep the values returned by the
        /// service.
        /// </summary>
        private void RetornarListaComItensAlterados(IPaginaDto resultado)
        {
            foreach (var item in resultado.Lista.OfType<ItemTabelaPrecoPesquisaDto>())
            {
                var itemAlterado = ItensTabelaPreco.FirstOrDefault(y => y.PrecoReferencia.Equals(item.PrecoReferencia));
                if (HelperObject.IsNull(itemAlterado))
                {
                    continue;
                }
                item.Preco = itemAlterado.Preco;
                item.PercentualComissaoItem = itemAlterado.PercentualComissaoItem;
            }
        }

        /// <summary>
        /// Clears the search text and the loaded rows but leaves ItensTabelaPreco as it is, so
        /// earlier edits still apply to later searches.
        /// </summary>
        public virtual void Limpar()
        {
            InformacaoPesquisa = string.Empty;
            Itens.Limpar();
        }

        public TabelaPrecoDto TabelaPrecoDto { get; set; }

        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        [CustomValidation(typeof(TabelaPrecoItensViewModel), "ValidarItens", ErrorMessage = "Itens inválidos.")]
        public ItensPaginacao<ItemTabelaPrecoPesquisaDto, ItemTabelaPrecoViewModel> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// Passes when there is no paginator or it has zero records. Otherwise it fails as soon as
        /// any loaded item view model has Valido false; for example, 40 records with one invalid
        /// row return a failed result.
        /// </summary>
        public static ValidationResult ValidarItens(object value, ValidationContext context)
        {
            var itens = value as ItensPaginacao<ItemTabelaPrecoPesquisaDto, ItemTabelaPrecoViewModel>;

            if (HelperObject.IsNull(itens))
            {
                return ValidationResult.Success;
            }

            if (itens.TotalRegistros <= 0)
            {
                return ValidationResult.Success;
            }

            if (!itens.Data.All(x => x.Valido))
            {
                return new ValidationResult(string.Empty);
            }

            return ValidationResult.Success;
        }

        public ICommand LimparCommand { get; set; }
        public ICommand PesquisarCommand { get; set; }

        public void ViewModelOnAlterouTipoOperacaoEvent(object sender, TipoOperacaoDto tipoOperacaoDto)
        {
            // Changing the operation type starts over from a new DTO that carries only that type
            // with Recalcular on, then clears the search and the grid.
            TabelaPrecoDto = new TabelaPrecoDto
            {
                TipoOperacao = tipoOperacaoDto,
                Recalcular = true
            };

            Limpar();
        }

        public override void ProjectedAsViewModel()
        {
            // Creates the paginator and subscribes to its events; Pesquisar, Limpar and Dispose
            // all dereference Itens, so this must run first.
            Itens = new ItensPaginacao<ItemTabelaPrecoPesquisaDto, ItemTabelaPrecoViewModel>(30);
            Itens.FinalPaginaEvent += ItensOnFinalPaginaEvent;
            Itens.AdicionouItemEvent += ItensOnAdicionouItemEvent;
        }

        private void ItensOnAdicionouItemEvent(object sender, ItemTabelaPrecoViewModel itemTabelaPrecoViewModel)
        {
            // Every row added to the grid reports its price edits through AlterouPrecoEvent, which
            // records the edited DTO in ItensTabelaPreco.
            itemTabelaPrecoViewModel.AlterouPrecoEvent += (o, dto) => { AdicionarItensTabelaPreco(dto); };
        }

        private void AdicionarItensTabelaPreco(ItemTabelaPrecoDto itemTabelaPrecoDto)
        {
            // Drops any earlier entry with the same PrecoReferencia and appends the new one, so
            // the latest edit for a reference wins.
            var listaItens = ItensTabelaPreco.Where(x => x.PrecoReferencia != itemTabelaPrecoDto.PrecoReferencia).ToListEmptyWhenNull();
            listaItens.Add(itemTabelaPrecoDto);
            ItensTabelaPreco = listaItens;
            // Notifies bindings of TabelaPrecoDto after each recorded edit.
            RaisePropertyChanged(() => TabelaPrecoDto);
        }

        private void ItensOnFinalPaginaEvent(object sender, short pagina)
        {
            // Reaching the end of a page requests that page number from the service.
            Pesquisar(pagina);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoItem = dto as TabelaPrecoDto;
            if (HelperObject.IsNull(dtoItem))
            {
                return;
            }
            dtoItem.Itens = ItensTabelaPreco;
            // A new table always gets Recalcular false, whatever TabelaPrecoDto holds; an existing
            // table follows TabelaPrecoDto.Recalcular.
            dtoItem.Recalcular = !Dto.IsTransient() && TabelaPrecoDto.Recalcular;
        }

        public override string[] Pendencies
        {
            // Flattens the pendencies of every loaded row, or returns an empty array when the
            // paginator has not been created.
            get { return Itens?.Data.SelectMany(x => x.Pendencies).ToArray() ?? Array.Empty<string>(); }
        }

        public override void Dispose()
        {
            // Expects Itens to exist, which holds only after ProjectedAsViewModel has run.
            Itens.FinalPaginaEvent -= ItensOnFinalPaginaEvent;
            Itens.AdicionouItemEvent -= ItensOnAdicionouItemEvent;
            base.Dispose();
        }
    }
}
