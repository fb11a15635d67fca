/*
 * Lets the user edit the items of the quick menu held in a MenuRapidoDto. Products picked through
 * a selection parameter are staged in Produtos together with a Quantidade, and Adicionar turns
 * each one into an ItemMenuViewModel appended to Itens. Items can be reordered, removed, sorted,
 * or opened in a side form held in FichaViewModel, and Gravar saves that form and decides which
 * form comes next. ProjectedAsViewModel has to run before the commands are used, because it builds
 * Itens and Produtos from the DTO. AtualizarDto writes the item order back as 1-based positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.MenusRapido.ViewModels
{
    public class ItensMenuViewModel : ViewModelDtoBase<MenuRapidoDto>
    {
        #region Fields
        /// <summary>
        /// Only handed on to GrupoComplementoFichaViewModel when the groups form is opened.
        /// </summary>
        private readonly NavigationBase _navegar;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// This constructor leaves every command property null and _navegar unset, so the commands
        /// work only with the other constructor.
        /// </summary>
        public ItensMenuViewModel() { }

        public ItensMenuViewModel(MenuRapidoDto dto, NavigationBase navegar) : base(dto)
        {
            _navegar = navegar;

            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);

            // Enabled only when exactly one item is flagged Selecionado. That flag is separate
            // from Itens.ItemSelecionado, which the move methods keep in step with it.
            MoverParaCimaCommand = new DelegateCommand(MoverParaCima, 
                () => HelperObject.IsNotNull(Itens) && Itens.PodeMoverParaCima() && Itens.Itens.Count(x => x.Selecionado) == 1);

            MoverParaBaixoCommand = new DelegateCommand(MoverParaBaixo, 
                () => HelperObject.IsNotNull(Itens) && Itens.PodeMoverParaBaixo() && Itens.Itens.Count(x => x.Selecionado) == 1);

            // Enabled as soon as any item is flagged, but AdicionarGrupos refuses to go on when
            // more than one is flagged.
            GruposCommand = new DelegateCommand(AdicionarGrupos, () => HelperObject.IsNotNull(Itens) && Itens.Itens.Any(x => x.Selecionado));
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
            RemoverItemCommand = new DelegateCommand<ItemMenuViewModel>(RemoverItem);
            CopiarProdutoEmpresaReferenciaItemCommand = new AsyncCommand<ItemMenuViewModel>(CopiarProdutoEmpresaReferenciaItem, x => true);
            OrdenarCommand = new DelegateCommand(OrdenarAlfabetico);
            ComponentesCommand = new DelegateCommand(EditarComponentes, PodeEditarComponentes);
        }
        #endregion Constructors

        #region Properties
        [Valid]
        public Lista<ItemMenuViewModel> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public ViewModelValidationBase FichaViewModel
        {
            get { return GetProperty(() => FichaViewModel); }
            set { SetProperty(() => FichaViewModel, value); }
        }

        public Lista<ProdutoServicoEmpresaDto> Produtos
        {
            get { return GetProperty(() => Produtos); }
            set { SetProperty(() => Produtos, value); }
        }

        /// <summary>
        /// With at most one staged product (Produtos.Numero &lt;= 1), returns that product's
        /// description, or an empty string when nothing is selected. With 3 it returns "3 Produtos
        /// selecionados(as)". PodeAdicionar relies on the empty result.
        /// </summary>
        public string DescricaoTela
        {
            get
            {
                if (Produtos.Numero <= 1)
                {
                    return Produtos.ItemSelecionado?.ProdutoServico?.Descricao?? String.Empty;
                }
                return $"{Produtos.Numero} Produtos selecionados(as)";
            }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }
        #endregion Properties

        #region Private Methods
        /// <summary>
        /// False when no form is open. A ComponentesFichaViewModel decides for itself; if the
        /// conversion gives null, the null-coalescing operator yields true.
        /// </summary>
        private bool PodeGravar()
        {
            if (FichaViewModel.IsNotNull())
            {
                return FichaViewModel.To<ComponentesFichaViewModel>()
                    ?.PodeGravar() ?? true;

            }
            return false;            
        }

        private void MoverParaCima()
        {
            // The first flagged item becomes the list's current item so that MoverParaCima acts on
            // it. It is assigned again after the move so that the moved item is still the current
            // one.
            var item = Itens.Itens.FirstOrDefault(x => x.Selecionado);
            Itens.ItemSelecionado = item;
            Itens.MoverParaCima();
            Itens.ItemSelecionado = item;
        }

        private void MoverParaBaixo()
        {
            var item = Itens.Itens.FirstOrDefault(x => x.Selecionado);
            Itens.ItemSelecionado = item;
            Itens.MoverParaBaixo();
            Itens.ItemSelecionado = item;
        }

        /// <summary>
        /// Needs exactly one flagged item. It then checks the components of Itens.ItemSelecionado,
        /// which MudouItemSelecionado keeps pointing at the first flagged item.
        /// </summary>
        private bool PodeEditarComponentes()
        {
            if (Itens.IsNotNull() && Itens.PossuiItemSelecionado)
            {
                if (Itens.Itens.Count(item => item.Selecionado) == 1)
                {
                    return Itens.ItemSelecionado.Dto.Componentes.Any();
                }
            }
            return false;
          
        }

        private void EditarComponentes()
        {
            FichaViewModel = new ComponentesFichaViewModel(Itens.ItemSelecionado, Itens.ItemSelecionado.Dto.Componentes);            
        }

        private void RemoverItem(ItemMenuViewModel obj)
        {
            // Raising the change for Itens afterwards refreshes the views bound to the list.
            Itens.Remover(obj);
            RaisePropertyChanged(() => Itens);
        }

        private Task CopiarProdutoEmpresaReferenciaItem(ItemMenuViewModel obj)
        {
            // Queries the product service by the item's ProdutoEmpresaReferencia and shows the
            // first result's internal code, stock description and characteristic in a dialog. The
            // work is started as a task and marshalled through ThreadPrincipal.Executar.
            return Task.Factory.StartNew(() => ThreadPrincipal.Executar(() =>
            {
                var informacoesProduto = DadosSistema.GetService().Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoServicoEmpresaPorId(new[] { obj.Dto.ProdutoEmpresaReferencia }))
                    .FirstOrDefault();

                DialogoFactory.MostrarDialogoConfirma($"Código interno: {informacoesProduto.ProdutoServico.CodigoInterno}\n" +
                                                      $"Descrição no estoque: {informacoesProduto.ProdutoServico.Descricao}\n" +
                                                      $"Característica: {informacoesProduto.ProdutoServico.Caracteristica}",
                    false, HorizontalAlignment.Left);
            }));
          
        }

        private void Gravar()
        {   
            if (FichaViewModel is GrupoComplementoFichaViewModel)
            {
                FichaViewModel.To<GrupoComplementoFichaViewModel>().Gravar();
                FichaViewModel = this;
            }

            // The predefinitions in the form are copied into this menu's DTO before the form
            // saves. AtualizarDto later passes them on to the outgoing DTO.
            if (FichaViewModel is PredefinicoesFichaViewModel)
            {   
                Dto.Predefinicoes = FichaViewModel.To<PredefinicoesFichaViewModel>().Predefinicoes.ToListEmptyWhenNull();
                FichaViewModel.To<PredefinicoesFichaViewModel>().Gravar();
                // The predefinitions, additionals and bonuses forms each return to the form stored
                // in their own FichaViewModel and are not disposed. Each save therefore unwinds
                // one level of nested forms.
                FichaViewModel = FichaViewModel.To<PredefinicoesFichaViewModel>().FichaViewModel;                
                return;
            }       
            
            if (FichaViewModel is AdicionaisFichaViewModel)
            {
                FichaViewModel.To<AdicionaisFichaViewModel>().Gravar();
                FichaViewModel = FichaViewModel.To<AdicionaisFichaViewModel>().FichaViewModel;
                return;
            }
            if (FichaViewModel is BonificacoesFichaViewModel)
            {
                FichaViewModel.To<BonificacoesFichaViewModel>().Gravar();
                FichaViewModel = FichaViewModel.To<BonificacoesFichaViewModel>().FichaViewModel;
                    
                return;
            }
            // A components form saves and then falls through to the closing steps below.
            if (FichaViewModel is ComponentesFichaViewModel)
            {
                FichaViewModel.To<ComponentesFichaViewModel>().Gravar();                
            }

            // Reached by the components form and by any form type not matched above. The form is
            // disposed and FichaViewModel is cleared, which closes the side form.
            FichaViewModel.Dispose();
            FichaViewModel = null;

            
        }

        private void OrdenarAlfabetico()
        {
            // Sorts by the on-screen description. The Ordem values are renumbered only later, in
            // AtualizarDto.
            Itens.Ordenar(x => x.Dto.DescricaoTela);
            RaisePropertyChanged(() => Itens);
        }

        private void Adicionar()
        {
            // Creates one visible, non-base item per staged product, and every item gets the same
            // Quantidade. For example, two staged products with Quantidade 1.5 give two items of
            // 1.5 each. MudouItemSelecionado is passed to each item as its selection callback.
            foreach (var produto in Produtos.Itens)
            {
                Itens.Adicionar(new ItemMenuViewModel(new ItemMenuRapidoDto
                {
                    ProdutoEmpresaReferencia = produto.Id,
                    DescricaoTela = produto.ProdutoServico.Descricao,
                    Quantidade = this.Quantidade,
                    Componentes = produto.ProdutoServico.Produto.Componentes,
                    Visivel = true,
                    ItemBase = false
                }, MudouItemSelecionado));
            }

            // Clearing the staging list and the quantity makes DescricaoTela empty, which disables
            // AdicionarCommand until a new selection is made.
            Produtos = new Lista<ProdutoServicoEmpresaDto>();
            Quantidade = 0;

            RaisePropertiesChanged(() => Itens, () => DescricaoTela);
        }         

        private bool PodeAdicionar()
        {
            // Needs a staged description and a positive quantity. For example, one staged product
            // with Quantidade 0 keeps the command disabled.
            return !string.IsNullOrWhiteSpace(DescricaoTela) && Quantidade > 0;
        }

        private void AdicionarGrupos()
        {
            if (Itens.Itens.Count(x => x.Selecionado) > 1)
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione apenas um item para acessar os grupos de complementos.", false,
                    HorizontalAlignment.Center);
                return;
            }
            
            // Only the flagged items are passed in. AlterouFicha lets the groups form replace
            // FichaViewModel with another form.
            FichaViewModel = new GrupoComplementoFichaViewModel(Dto,
                Itens.Itens.Where(x => x.Selecionado).ToListEmptyWhenNull(),
                AlterouFicha, _navegar);
        }

        private void AlterouFicha(object sender, ViewModelValidationBase viewModelValidationBase)
        {
            FichaViewModel = viewModelValidationBase;
        }

        private void MudouItemSelecionado()
        {
            // Each item calls this when its flag changes. It keeps ItemSelecionado on the first
            // flagged item, or sets it to null when no item is flagged.
            Itens.ItemSelecionado = Itens.Itens.FirstOrDefault(x => x.Selecionado);
        }
        #endregion Private Methods

        #region Presentation
        /// <summary>
        /// A new parameter is built on each read. Its callback throws away any earlier staging and
        /// then checks each chosen product in turn.
        /// </summary>
        public virtual ISelecaoCommandParameter ProdutoServicoCommandParameter =>
            new SelecaoCommandParameter<IEnumerable<ProdutoServicoEmpresaDto>>("ProdutoServicoListaView", produtosServicosEmpresa =>
            {
                Produtos = new Lista<ProdutoServicoEmpresaDto>();

                foreach (var p in produtosServicosEmpresa)
                {
                    // A failed rule throws inside the try, so the message is shown, that product
                    // is skipped and the loop moves on to the next one.
                    try
                    {
                        if (p.ProdutoServico.Tipo == TipoProdutoServico.Combustivel)
                        {
                            throw new Exception("Selecione um produto que não seja do tipo 'Combustível'!");                            
                        }

                        if (!p.ProdutoEmpresa.Is<ProdutoEmpresaDtoNull>() &&
                            !p.ProdutoEmpresa.To<ProdutoEmpresaDto>().Estoque.IsNormal)
                        {
                            throw new Exception("Selecione um produto com estoque do tipo 'Normal'!");
                        }

                        if (p.Vendavel == false)
                        {
                            throw new Exception("Selecione um produto 'Vendável'!");
                        }           

                        // Duplicates are detected by ProdutoEmpresaReferencia. Any answer other
                        // than Yes returns from the whole callback, so the remaining products in
                        // the same batch are not staged either.
                        if (Itens.Itens.Select(y => y.Dto.ProdutoEmpresaReferencia).Contains(p.Id))
                        {
                            if (DialogoFactory.MostrarDialogoSimNao($"Produto '{p.ProdutoServico.Descricao}' " +
                                                                    $"já existente no cardápio, deseja adicionar novamente?") != MessageBoxResult.Yes)
                            {
                                return;
                            }
                        }

                        Produtos.Adicionar(p);
                        // DescricaoTela depends on Produtos, so its change is raised after every
                        // product that is staged.
                        RaisePropertyChanged(() => DescricaoTela);
                    }
                    catch (Exception ex)
                    {
                        HelperException.ShowLastException(ex);
                    }
                }
            }, true);
        #endregion Presentation

        #region Override Methods
        public override void ProjectedAsViewModel()
        {
            Produtos = new Lista<ProdutoServicoEmpresaDto>();
            
            Itens = new Lista<ItemMenuViewModel>();
            // Items are ordered by their stored Ordem before they are wrapped, so the list shows
            // the saved sequence.
            Itens.Adicionar(Dto.ItensMenuRapido.OrderBy(x => x.Ordem).Select(dto =>
            {
                return new ItemMenuViewModel(dto, MudouItemSelecionado);
            }));

            RaisePropertyChanged(() => Itens);

            // Runs after the list is filled so that the first item becomes the current one.
            Itens.PosicionarNoPrimeiro();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var menuRapidoDto = dto as MenuRapidoDto;

            // Returns without doing anything when the target is not a MenuRapidoDto.
            if (menuRapidoDto.IsNull())
            {
                return;
            }

            // Renumbers Ordem from each item's current position, counting from 1. For example, the
            // third item in the list gets Ordem 3.
            foreach (var item in Itens.Itens)
            {
                item.Dto.Ordem = Itens.Indice(item) + 1;
            }

            menuRapidoDto.ItensMenuRapido = Itens.Itens.Select(x => x.Dto).ToListEmptyWhenNull();
            // The predefinitions come from this view model's own DTO, where Gravar stored them.
            menuRapidoDto.Predefinicoes = base.Dto.Predefinicoes;

            base.AtualizarDto(ref menuRapidoDto);
        }
        #endregion Override Methods

        #region Commands
        public ICommand AdicionarCommand { get; set; }

        public ICommand MoverParaCimaCommand { get; set; }

        public ICommand MoverParaBaixoCommand { get; set; }

        public ICommand GruposCommand { get; set; }

        public ICommand GravarCommand { get; set; }

        public ICommand RemoverItemCommand { get; set; }

        public ICommand CopiarProdutoEmpresaReferenciaItemCommand { get; set; }
        public ICommand OrdenarCommand { get; set; }

        public ICommand ComponentesCommand { get; set; }


        #endregion Commands

    }
}
