/*
 * Edits one ordered list of complement groups shared by a set of menu items. The constructor
 * merges the groups of every item into Grupos and reports itself through the alterouFicha handler
 * as the current sheet. A search by description (PesquisarGrupoMenu, ProcessarRetornoPesquisa,
 * CallbackGrupo) fills GruposMenu, and Adicionar turns those into new rows. The predefinition,
 * add-on and bonus commands swap FichaViewModel for a child sheet that receives this instance.
 * Gravar writes row positions into Ordem and then PreencherGruposItens assigns the row DTOs back
 * to every item.
 */
namespace Otus.Modulo.MenusRapido.ViewModels
{
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto;
    using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
    using MelriRa.Distributed.Wcf.Main.Contracts;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using Otus.Infraestrutura.Models;
    using Prism.Regions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    public class GrupoComplementoFichaViewModel : ViewModelValidationBase
    {
        /// <summary>
        /// Menu items whose groups are read once in the constructor and overwritten by
        /// PreencherGruposItens.
        /// </summary>
        private readonly IEnumerable<ItemMenuViewModel> _itens;
        /// <summary>
        /// Invoked with a null sender and the new sheet each time this class changes
        /// FichaViewModel.
        /// </summary>
        private readonly EventHandler<ViewModelValidationBase> _alterouFicha;
        private readonly MenuRapidoDto _dto;
        private readonly NavigationBase _navegar;

        public GrupoComplementoFichaViewModel(MenuRapidoDto dto, IEnumerable<ItemMenuViewModel> itens,
            EventHandler<ViewModelValidationBase> alterouFicha, NavigationBase navegar)
        {
            this._itens = itens;
            this._alterouFicha = alterouFicha;
            this._dto = dto;
            _navegar = navegar;
            AdicionarCommand = new DelegateCommand(() => Adicionar(), () => PodeAdicionar());
            // Both move commands need exactly one ticked row (Selecionado) plus the list's own
            // permission to move.
            MoverParaCimaCommand = new DelegateCommand(() => MoverParaCima(), () => Grupos.IsNotNull() && Grupos.PodeMoverParaCima() && Grupos.Itens.Count(x => x.Selecionado) == 1);
            MoverParaBaixoCommand = new DelegateCommand(() => MoverParaBaixo(), () => Grupos.IsNotNull() && Grupos.PodeMoverParaBaixo() && Grupos.Itens.Count(x => x.Selecionado) == 1);
            // This command has no CanExecute, so it is always enabled.
            RemoverItemCommand = new DelegateCommand<ItemGrupoMenuViewModel>(x => RemoverItem(x));
            PredefinicoesCommand = new DelegateCommand(() => AdicionarObservacoes(), () => PodeAdicionarPredefinicao());
            AdicionaisCommand = new DelegateCommand(() => AdicionarAdicionais(), () => PodeAdicionarAdicional());
            BonificacoesCommand = new DelegateCommand(() => AdicionarBonificacoes(), () => PodeAdicionarBonificacao());
            PesquisarGrupoCommand = new DelegateCommand(() => PesquisarGrupoMenu());

            // Groups from all items are merged, e.g. item A with Ordem 1 and 2 and item B with
            // Ordem 1 give three rows ordered 1, 1, 2, with A's 1 first because OrderBy keeps the
            // original order for ties.
            List<GrupoComplementoMenuRapidoDto> grupos = _itens.SelectMany(x => x.Dto.GruposMenuRapido).OrderBy(x => x.Ordem).ToListEmptyWhenNull();

            Grupos = new Lista<ItemGrupoMenuViewModel>();
            // Each row gets MudouItemSelecionado as its callback, which keeps ItemSelecionado in
            // line with the ticked rows.
            Grupos.Adicionar(grupos.Select(y => new ItemGrupoMenuViewModel(y, () => MudouItemSelecionado())));
            RaisePropertyChanged(() => Grupos);
            Grupos.PosicionarNoPrimeiro();

            // The sheet starts as this instance and the host is told at once.
            this.FichaViewModel = this;
            _alterouFicha.Invoke(null, FichaViewModel);
        }

        /// <summary>
        /// True only when Grupos exists, at least one row is ticked and every ticked row's group
        /// type is Adicional; no ticks gives false. The two methods below follow the same rule for
        /// Predefinicao and Bonificacao.
        /// </summary>
        public bool PodeAdicionarAdicional()
        {
            if (this.Grupos.IsNotNull())
            {
                if (this.Grupos.Itens.Any(x => x.Selecionado))
                {
                    return this.Grupos.Itens.Where(x => x.Selecionado).All(t => t.Dto.Grupo.TipoGrupo == MelriRa.Infrastructure.Crosscutting.Enum.TipoGrupoMenu.Adicional);
                }
            }
            return false;
        }

        public bool PodeAdicionarPredefinicao()
        {
            if (this.Grupos.IsNotNull())
            {
                if (this.Grupos.Itens.Any(x => x.Selecionado))
                {
                    return this.Grupos.Itens.Where(x => x.Selecionado).All(t => t.Dto.Grupo.TipoGrupo == MelriRa.Infrastructure.Crosscutting.Enum.TipoGrupoMenu.Predefinicao);
                }
            }
            return false;
        }

        public bool PodeAdicionarBonificacao()
        {
            if (this.Grupos.IsNotNull())
            {
                if (this.Grupos.Itens.Any(x => x.Selecionado))
                {
                    return this.Grupos.Itens.Where(x => x.Selecionado).All(t => t.Dto.Grupo.TipoGrupo == MelriRa.Infrastructure.Crosscutting.Enum.TipoGrupoMenu.Bonificacao);
                }
            }
            return false;
        }

        public ViewModelValidationBase FichaViewModel
        {
            get { return GetProperty(() => FichaViewModel); }
            set { SetProperty(() => FichaViewModel, value); }
        }

        [Valid]
        public Lista<ItemGrupoMenuViewModel> Grupos
        {
            get { return GetProperty(() => Grupos); }
            set { SetProperty(() => Grupos, value, () => PreencherGruposItens()); }
        }

        public IEnumerable<GrupoMenuRapidoDto> GruposMenu
        {
            get { return GetProperty(() => GruposMenu); }
            set { SetProperty(() => GruposMenu, value); }
        }

        public decimal QuantidadeMinima
        {
            get { return GetProperty(() => QuantidadeMinima); }
            set { SetProperty(() => QuantidadeMinima, value); }
        }

        public decimal QuantidadeMaxima
        {
            get { return GetProperty(() => QuantidadeMaxima); }
            set { SetProperty(() => QuantidadeMaxima, value); }
        }

        public string DescricaoGrupo
        {
            get { return GetProperty(() => DescricaoGrupo); }
            set
            {
                SetProperty(() => DescricaoGrupo, value, () =>
                {
                    // Clearing the text replaces GruposMenu with an empty list rather than null.
                    if (DescricaoGrupo.IsEmpty())
                    {
                        this.GruposMenu = new List<GrupoMenuRapidoDto>();
                    }
                    return;
                });
            }
        }

        /// <summary>
        /// Errors from the service call are caught here and shown in a dialog.
        /// </summary>
        private async void PesquisarGrupoMenu()
        {
            var paginaEntityDto = new PaginaEntityDto();
            try
            {
                // With no description no service call is made; the list of a fresh PaginaEntityDto
                // is processed instead.
                if (DescricaoGrupo.IsNullOrEmpty())
                {
                    this.ProcessarRetornoPesquisa(paginaEntityDto.Lista.OfType<GrupoMenuRapidoDto>());
                    return;
                }

                // Asks for page 1 with Tamanho 2; ProcessarRetornoPesquisa only tells a count of
                // exactly one apart from every other count.
                var objetoPesquisa = new PesquisaDto()
                {
                    Informacao = new PesquisaGrupoMenuDto()
                    {
                        Informacao = DescricaoGrupo.ToStringEmptyWhenNull(),
                    },
                    Pagina = 1,
                    Tamanho = 2
                };

                // The channel's service is cast to IPesquisaAtivosInativosCustom to call
                // PesquisarAtivosAsync.
                paginaEntityDto = await DadosSistema.GetService().Canal<IGrupoMenuModuleService, Task<PaginaEntityDto>>(service => ((IPesquisaAtivosInativosCustom)service).PesquisarAtivosAsync(objetoPesquisa));

                ProcessarRetornoPesquisa(paginaEntityDto.Lista.OfType<GrupoMenuRapidoDto>());
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
            }
        }

        private void ProcessarRetornoPesquisa(IEnumerable<GrupoMenuRapidoDto> resultado)
        {
            var resultados = resultado.ToListEmptyWhenNull();
            // Exactly one match is taken directly. Zero or several open GrupoMenuListaView with
            // the description as InformacaoPesquisa, and that view's callback applies the choice
            // and raises DescricaoGrupo.
            if (resultados.Count == 1)
            {
                this.CallbackGrupo(new List<GrupoMenuRapidoDto> { resultados.First() });
                return;
            }
            this.GrupoCommandParameter = new SelecaoCommandParameter<IEnumerable<GrupoMenuRapidoDto>>("GrupoMenuListaView", (grupos) =>
              {
                  this.CallbackGrupo(grupos);
                  this.RaisePropertyChanged(() => DescricaoGrupo);
              }, true);
            this.GrupoCommandParameter.Parametros.Add("InformacaoPesquisa", this.DescricaoGrupo);
            _navegar.Navegar("GrupoMenuListaView", (navigationResult) => { }, this.GrupoCommandParameter.Parametros);
        }

        private void CallbackGrupo(IEnumerable<GrupoMenuRapidoDto> grupos)
        {
            var grupo = new Lista<GrupoMenuRapidoDto>(grupos);
            // GruposMenu is set before DescricaoGrupo, so if the description ends up empty and the
            // setter's callback runs, it overwrites GruposMenu with an empty list.
            this.GruposMenu = grupos;
            // With Numero at 1 or less the text is the selected group's Descricao, or empty if
            // there is none; e.g. Numero 3 gives "3 Grupos selecionados".
            this.DescricaoGrupo = grupo.Numero <= 1 ? grupo.ItemSelecionado?.Descricao ?? string.Empty : $"{grupo.Numero} Grupos selecionados";
            // Focus moves from the search box to the add button.
            this.FocoNaBuscaGrupo = false;
            this.FocoAdicionarGrupo = true;
        }

        public SelecaoCommandParameter<IEnumerable<GrupoMenuRapidoDto>> GrupoCommandParameter { get; set; }

        public bool FocoNaBuscaGrupo
        {
            get { return GetProperty(() => FocoNaBuscaGrupo); }
            set { SetProperty(() => FocoNaBuscaGrupo, value); }
        }

        public bool FocoAdicionarGrupo
        {
            get { return GetProperty(() => FocoAdicionarGrupo); }
            set { SetProperty(() => FocoAdicionarGrupo, value); }
        }

        private void MoverParaCima()
        {
            // ItemSelecionado is set to the first ticked row both before and after MoverParaCima.
            var selecionado = Grupos.Itens.FirstOrDefault(x => x.Selecionado);
            Grupos.ItemSelecionado = selecionado;
            Grupos.MoverParaCima();
            Grupos.ItemSelecionado = selecionado;
        }

        private void MoverParaBaixo()
        {
            var selecionado = Grupos.Itens.FirstOrDefault(x => x.Selecionado);
            Grupos.ItemSelecionado = selecionado;
            Grupos.MoverParaBaixo();
            Grupos.ItemSelecionado = selecionado;
        }

        private void AdicionarObservacoes()
        {
            // More than one ticked row shows a dialog and leaves the sheet unchanged.
            if (Grupos.Itens.Count(x => x.Selecionado) > 1)
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione apenas um grupo para acessar as predefinições.", false, HorizontalAlignment.Center);
                return;
            }

            // The child sheet receives _dto, the ticked rows and this instance.
            this.FichaViewModel = new PredefinicoesFichaViewModel(_dto, Grupos.Itens.Where(x => x.Selecionado).ToListEmptyWhenNull(), this);

            _alterouFicha.Invoke(null, FichaViewModel);
        }

        private void AdicionarAdicionais()
        {
            if (Grupos.Itens.Count(x => x.Selecionado) > 1)
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione apenas um grupo para acessar os adicionais.", false, HorizontalAlignment.Center);
                return;
            }

            // Same path as AdicionarObservacoes, but passes _navegar instead of _dto.
            this.FichaViewModel = new AdicionaisFichaViewModel(Grupos.Itens.Where(x => x.Selecionado).ToListEmptyWhenNull(), this, _navegar);

            _alterouFicha.Invoke(null, FichaViewModel);
        }

        private void AdicionarBonificacoes()
        {
            if (Grupos.Itens.Count(x => x.Selecionado) > 1)
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione apenas um grupo para acessar as bonificações.", false, HorizontalAlignment.Center);
                return;
            }

            this.FichaViewModel = new BonificacoesFichaViewModel(Grupos.Itens.Where(x => x.Selecionado).ToListEmptyWhenNull(), this, _navegar);

            _alterouFicha.Invoke(null, FichaViewModel);
        }

        private void RemoverItem(ItemGrupoMenuViewModel obj)
        {
            // The notification is raised after removal so bindings on Grupos refresh.
            Grupos.Remover(obj);
            RaisePropertyChanged(() => Grupos);
        }

        private void Adicionar()
        {
            // Each chosen group becomes a new row whose DTO copies the group's settings;
            // ValorBeneficio comes from ValorBonificacaoPorItem.
            foreach (var grupo in GruposMenu)
            {
                this.Grupos.Adicionar(new ItemGrupoMenuViewModel(new GrupoComplementoMenuRapidoDto()
                {
                    Grupo = grupo,
                    Referencia = HelperString.RemoverPontoBarraHifen(Guid.NewGuid().ToString()),
                    Adicionais = grupo.Adicionais,
                    PredefinicoesSelecionadas = grupo.PredefinicoesSelecionadas,
                    PredefinicoesCadastradas = grupo.PredefinicoesCadastradas,
                    Bonificacoes = grupo.Bonificacoes,
                    ValorBeneficio = grupo.ValorBonificacaoPorItem,
                    QuantidadeMinima = grupo.QuantidadeMinima,
                    QuantidadeMaxima = grupo.QuantidadeMaxima,
                    UtilizarItemMaiorValor = grupo.UtilizarItemMaiorValor,
                    TabelaPreco = grupo.TabelaPreco,
                },
                () => MudouItemSelecionado()));
            }

            // A null GruposMenu makes PodeAdicionar false, disabling AdicionarCommand until
            // another search runs; focus then returns to the search box.
            this.GruposMenu = null;
            this.DescricaoGrupo = string.Empty;
            this.RaisePropertyChanged(() => Grupos);
            this.FocoNaBuscaGrupo = true;
            this.FocoAdicionarGrupo = false;
        }

        private void MudouItemSelecionado()
        {
            // Becomes null when no row is ticked.
            Grupos.ItemSelecionado = Grupos.Itens.FirstOrDefault(x => x.Selecionado);
        }

        private bool PodeAdicionar()
        {
            // Adding needs a search result and a non-empty description.
            return GruposMenu.IsNotNull() && !DescricaoGrupo.IsNullOrEmpty();
        }

        public void Gravar()
        {
            foreach (var item in Grupos.Itens)
            {
                // Ordem is one plus Grupos.Indice of the row, written in list order, so the order
                // shown on screen is what gets saved.
                item.Dto.Ordem = Grupos.Indice(item) + 1;
            }
            // Ordem is set first so the DTOs handed to the items already carry their new
            // positions.
            PreencherGruposItens();
        }

        /// <summary>
        /// Also runs as the change callback of the Grupos setter.
        /// </summary>
        public void PreencherGruposItens()
        {
            foreach (var item in _itens)
            {
                // Every item gets the same Select projection. It is deferred, so each enumeration
                // reads Grupos.Itens as it is at that moment.
                item.Dto.GruposMenuRapido = Grupos.Itens.Select(x => x.Dto);
            }
        }

        public ICommand AdicionarCommand { get; set; }
        public ICommand MoverParaCimaCommand { get; set; }
        public ICommand MoverParaBaixoCommand { get; set; }
        public ICommand RemoverItemCommand { get; set; }
        public ICommand PredefinicoesCommand { get; set; }
        public ICommand AdicionaisCommand { get; set; }
        public ICommand BonificacoesCommand { get; set; }
        public ICommand PesquisarGrupoCommand { get; set; }
        public ICommand RemoverGrupoCommand { get; set; }

        public override void Dispose()
        {
            // The list is disposed before the base class cleanup.
            Grupos.Dispose();
            base.Dispose();
        }
    }
}
