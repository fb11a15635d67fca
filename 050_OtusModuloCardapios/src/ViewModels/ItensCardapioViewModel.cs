/*
 * Edits the list of items of a menu held in a CardapioDto. ProjectedAsViewModel must run first: it
 * creates Itens from the DTO's items, sorted by Ordem, and creates an empty Produtos. The user
 * fills Produtos through the selection callback in ProdutoServicoCommandParameter, enters a
 * Quantidade, and Adicionar turns each chosen product into a new item. Items can be reordered,
 * removed or sorted. A side panel held in FichaViewModel edits observations, add-ons or components
 * for the flagged items, and Gravar applies and closes it. AtualizarDto writes the list order and
 * observations back into a target DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Views;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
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

namespace Otus.Modulo.Cardapios.ViewModels
{
    public class ItensCardapioViewModel : ViewModelDtoBase<CardapioDto>
    {
        #region Construtor

        /// <summary>
        /// Creates no commands, so every command property stays null with this constructor.
        /// </summary>
        public ItensCardapioViewModel()
        {
        }

        /// <summary>
        /// The DTO goes to the base class. The can-execute predicates check Itens for null because
        /// Itens is only created later, by ProjectedAsViewModel.
        /// </summary>
        public ItensCardapioViewModel(CardapioDto dto) : base(dto)
        {
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            // Besides the list's own check, at least one item must be flagged Selecionado.
            // MoverParaCima then moves the first flagged item.
            MoverParaCimaCommand =
                new DelegateCommand(MoverParaCima,
                    () =>
                        HelperObject.IsNotNull(Itens) &&
                        Itens.PodeMoverParaCima() && Itens.Itens.Any(x => x.Selecionado));
            MoverParaBaixoCommand =
                new DelegateCommand(MoverParaBaixo,
                    () =>
                        HelperObject.IsNotNull(Itens) &&
                        Itens.PodeMoverParaBaixo() && Itens.Itens.Any(x => x.Selecionado));
            // Enabled whenever at least one item is flagged. The observations and add-ons panels
            // both receive every flagged item.
            ObservacoesCommand =
                new DelegateCommand(AdicionarObservacoes,
                    () => HelperObject.IsNotNull(Itens) && Itens.Itens.Any(x => x.Selecionado));
            AdicionaisCommand =
                new DelegateCommand(AdicionarAdicionais,
                    () => HelperObject.IsNotNull(Itens) && Itens.Itens.Any(x => x.Selecionado));
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
            // The item to remove arrives as the command parameter.
            RemoverItemCommand = new DelegateCommand<ItemCardapioViewModel>(RemoverItem);
            // The predicate always returns true, so this command is always enabled.
            CopiarProdutoEmpresaReferenciaItemCommand =
                new AsyncCommand<ItemCardapioViewModel>(CopiarProdutoEmpresaReferenciaItem, x => true);
            OrdenarCommand = new DelegateCommand(OrdenarAlfabetico);
            ComponentesCommand = new DelegateCommand(EditarComponentes, PodeEditarComponentes);
        }

        /// <summary>
        /// Returns false while no panel is open. When one is, the result comes from the components
        /// panel's own PodeGravar, and the ?? makes it true when the conversion yields null.
        /// </summary>
        private bool PodeGravar()
        {
            if (HelperObject.IsNotNull(FichaViewModel))
            {
                return HelperObject.To<ComponentesFichaViewModel>(FichaViewModel)?.PodeGravar() ?? true;
            }
            return false;
        }

        /// <summary>
        /// The first flagged item becomes the list's current item before the move. It is assigned
        /// again afterwards so the same item stays current after its position changes.
        /// </summary>
        private void MoverParaCima()
        {
            var itemSelecionado = Itens.Itens.FirstOrDefault(x => x.Selecionado);
            Itens.ItemSelecionado = itemSelecionado;
            Itens.MoverParaCima();
            Itens.ItemSelecionado = itemSelecionado;
        }

        /// <summary>
        /// Mirrors MoverParaCima: the first flagged item is made current, moved down one place, and
        /// made current again.
        /// </summary>
        private void MoverParaBaixo()
        {
            var itemSelecionado = Itens.Itens.FirstOrDefault(x => x.Selecionado);
            Itens.ItemSelecionado = itemSelecionado;
            Itens.MoverParaBaixo();
            Itens.ItemSelecionado = itemSelecionado;
        }

        /// <summary>
        /// Enabled only when exactly one item is flagged and that item's DTO has at least one
        /// component. Two flagged items give false even if both have components. This relies on
        /// ItemSelecionado being kept in step with the flags by MudouItemSelecionado.
        /// </summary>
        private bool PodeEditarComponentes()
        {
            if (HelperObject.IsNotNull(Itens) && Itens.PossuiItemSelecionado)
            {
                if (Itens.Itens.Count(item => item.Selecionado) == 1)
                {
                    return Itens.ItemSelecionado.Dto.Componentes.Any();
                }
            }
            return false;
        }

        /// <summary>
        /// Opening the components panel sets FichaViewModel, which makes Valid false until Gravar
        /// closes it.
        /// </summary>
        private void EditarComponentes()
        {
            FichaViewModel = new ComponentesFichaViewModel(Itens.ItemSelecionado, Itens.ItemSelecionado.Dto.Componentes);
        }

        /// <summary>
        /// The explicit change notification makes bindings on Itens refresh after the removal.
        /// </summary>
        private void RemoverItem(ItemCardapioViewModel obj)
        {
            Itens.Remover(obj);
            RaisePropertyChanged(() => Itens);
        }

        /// <summary>
        /// Starts a task that passes all its work to ThreadPrincipal.Executar. WPF clipboard calls
        /// need an STA thread, which a thread-pool task is not. The service is asked for the item's
        /// ProdutoEmpresaReferencia as a one-element array, and the first result's description is
        /// copied.
        /// </summary>
        private Task CopiarProdutoEmpresaReferenciaItem(ItemCardapioViewModel obj)
        {
            return Task.Factory.StartNew(
                                () =>
                                    {
                                            ThreadPrincipal.Executar(() =>
                                                                         {
                                                                             var produtoServicoEmpresa =
                                                                                 DadosSistema
                                                                                     .GetService()
                                                                                     .Canal<IProdutoServicoModuleService,
                                                                                         IEnumerable
                                                                                             <ProdutoServicoEmpresaDto>
                                                                                         >(
                                                                                         service =>
                                                                                         service.
                                                                                             ObterProdutoServicoEmpresaPorId
                                                                                             (new[]
                                                                                             {
                                                                                                 obj.Dto.
                                                                                                     ProdutoEmpresaReferencia
                                                                                             }))
                                                                                     .FirstOrDefault();
                                                                             // Clipboard.SetText can throw when the clipboard
                                                                             // cannot be opened, for example while another
                                                                             // process holds it. In that case SetDataObject is
                                                                             // tried once, and a second failure is ignored
                                                                             // without a message.
                                                                             try
                                                                             {

                                                                                 if (HelperObject.IsNotNull(
                                                                                     produtoServicoEmpresa))
                                                                                 {
                                                                                     Clipboard.SetText(
                                                                                         produtoServicoEmpresa.
                                                                                             ProdutoServico.Descricao);
                                                                                 }
                                                                             }
                                                                             catch (Exception)
                                                                             {
                                                                                 try
                                                                                 {
                                                                                     if (
                                                                                         HelperObject.IsNotNull(
                                                                                             produtoServicoEmpresa)
                                                                                         )
                                                                                     {
                                                                                         Clipboard
                                                                                             .SetDataObject
                                                                                             (produtoServicoEmpresa
                                                                                                  .ProdutoServico.
                                                                                                  Descricao);
                                                                                     }
                                                                                 }
                                                                                 catch (Exception)
                                                                                 {
                                                                                 }
                                                                             }
                                                                         });
                                    }
                                );
        }

        /// <summary>
        /// Applies the open panel according to its runtime type. Only the observations panel is
        /// written here. The add-ons and components panels save themselves through their own
        /// Gravar. Either way the panel is disposed and cleared, which lets Valid become true
        /// again.
        /// </summary>
        private void Gravar()
        {
            if (FichaViewModel is ObservacoesFichaViewModel)
            {
                // Observations are stored on the menu DTO, not per item. Only the minimum and
                // maximum are set on each flagged item.
                Dto.Observacoes = HelperObject.To<ObservacoesFichaViewModel>(FichaViewModel).Observacoes.ToListEmptyWhenNull();
                foreach (var item in Itens.Itens.Where(x => x.Selecionado))
                {
                    item.Dto.MinimoObservacao = HelperObject.To<ObservacoesFichaViewModel>(FichaViewModel).Minimo;
                    item.Dto.MaximoObservacao = HelperObject.To<ObservacoesFichaViewModel>(FichaViewModel).Maximo;
                }
            }

            if (FichaViewModel is AdicionaisFichaViewModel)
            {
                HelperObject.To<AdicionaisFichaViewModel>(FichaViewModel).Gravar();
            }

            if (FichaViewModel is ComponentesFichaViewModel)
            {
                HelperObject.To<ComponentesFichaViewModel>(FichaViewModel).Gravar();
            }

            FichaViewModel.Dispose();
            FichaViewModel = null;
        }

        private void AdicionarObservacoes()
        {
            // The panel receives the menu DTO and a list of the items flagged at this moment. Flag
            // changes made while it is open do not change which items Gravar updates.
            FichaViewModel = new ObservacoesFichaViewModel(Dto, Itens.Itens.Where(x => x.Selecionado).ToListEmptyWhenNull());
        }

        private void AdicionarAdicionais()
        {
            FichaViewModel = new AdicionaisFichaViewModel(Itens.Itens.Where(x => x.Selecionado).ToListEmptyWhenNull());
        }

        /// <summary>
        /// Sorting changes positions in Itens only. Ordem values are renumbered later by
        /// AtualizarDto.
        /// </summary>
        private void OrdenarAlfabetico()
        {
            Itens.Ordenar(x => x.Dto.DescricaoTela);
            RaisePropertyChanged(() => Itens);
        }

        /// <summary>
        /// Creates one visible item for each product in Produtos, all with the same Quantidade. For
        /// example, three products with Quantidade 2 give three new items, each with quantity 2.
        /// Each item gets MudouItemSelecionado as its selection callback. Produtos and Quantidade
        /// are then reset, which disables the command until a new choice is made.
        /// </summary>
        private void Adicionar()
        {
            foreach (var produto in Produtos.Itens)
            {
                Itens.Adicionar(new ItemCardapioViewModel(new ItemCardapioDto()
                                                              {
                                                                  ProdutoEmpresaReferencia = produto.Id,
                                                                  DescricaoTela = produto.ProdutoServico.Descricao,
                                                                  Quantidade = Quantidade,
                                                                  Componentes = produto.ProdutoServico.Produto.Componentes,
                                                                  Visivel = true
                                                              }, MudouItemSelecionado));
            }

            // Replacing Produtos empties DescricaoTela, so notifications for it and for Itens are
            // raised together.
            Produtos = new Lista<ProdutoServicoEmpresaDto>();
            Quantidade = 0.0M;
            RaisePropertiesChanged(() => Itens, () => DescricaoTela);
        }

        /// <summary>
        /// DescricaoTela is non-blank only when at least one product is chosen. Quantidade must be
        /// strictly positive, and 0 after a reset fails this check.
        /// </summary>
        private bool PodeAdicionar()
        {
            return !string.IsNullOrWhiteSpace(DescricaoTela) && Quantidade > 0;
        }

        #endregion

        #region Propriedades

        [Valid]
        public Lista<ItemCardapioViewModel> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// Holds the panel currently open, or null when none is. PodeGravar, Gravar and Valid all
        /// branch on it.
        /// </summary>
        public ViewModelValidationBase FichaViewModel
        {
            get { return GetProperty(() => FichaViewModel); }
            set { SetProperty(() => FichaViewModel, value); }
        }

        #endregion

        #region Método Sobrescritos da Classe Base

        /// <summary>
        /// Rebuilds both lists from scratch, so calling this again drops any unsaved additions.
        /// Items come from Dto.ItensCardapio in ascending Ordem. Each is wired to
        /// MudouItemSelecionado, and the list is then positioned on its first item.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Produtos = new Lista<ProdutoServicoEmpresaDto>();
            Itens = new Lista<ItemCardapioViewModel>();
            Itens.Adicionar(Dto.ItensCardapio.OrderBy(x => x.Ordem).Select(dto => new ItemCardapioViewModel(dto, MudouItemSelecionado))
                            );

            RaisePropertyChanged(() => Itens);
            Itens.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Called by each item when its flag changes. The current item becomes the first flagged
        /// one, or null when none is flagged.
        /// </summary>
        private void MudouItemSelecionado()
        {
            Itens.ItemSelecionado = Itens.Itens.FirstOrDefault(x => x.Selecionado);
        }

        /// <summary>
        /// Builds a new parameter on every read. Its callback receives the products chosen in the
        /// list view and first replaces Produtos, so each selection discards the previous one.
        /// </summary>
        public virtual ISelecaoCommandParameter ProdutoServicoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<IEnumerable<ProdutoServicoEmpresaDto>
                                                        >("ProdutoServicoListaView",
                                                          produtosServicosEmpresa =>
                                                              {
                                                                  Produtos = new Lista<ProdutoServicoEmpresaDto>();
                                                                  foreach (
                                                                      var produtoServico in produtosServicosEmpresa)
                                                                  {
                                                                      // Each rule violation is thrown and caught per
                                                                      // product, so the message is shown and only that
                                                                      // product is skipped while the loop continues.
                                                                      try
                                                                      {
                                                                          if (
                                                                              produtoServico.ProdutoServico.Tipo ==
                                                                              TipoProdutoServico.Combustivel
                                                                              )
                                                                          {
                                                                              throw new Exception(
                                                                                  "Selecione um produto que não seja do tipo 'Combustível'!"
                                                                                  );
                                                                          }

                                                                          // A ProdutoEmpresa of type ProdutoEmpresaDtoNull
                                                                          // skips the stock check. Any other must have stock
                                                                          // marked Normal.
                                                                          if (!HelperObject.Is<
                                                                              ProdutoEmpresaDtoNull>(
                                                                              produtoServico.ProdutoEmpresa) &&
                                                                              !HelperObject.To<ProdutoEmpresaDto>(
                                                                                  produtoServico.ProdutoEmpresa)
                                                                                           .Estoque.IsNormal)
                                                                          {
                                                                              throw new Exception(
                                                                                  "Selecione um produto com estoque do tipo 'Normal'!"
                                                                                  );
                                                                          }

                                                                          if (!produtoServico.Vendavel)
                                                                          {
                                                                              throw new Exception(
                                                                                  "Selecione um produto 'Vendável'!");
                                                                          }

                                                                          // A product already referenced by an item asks for
                                                                          // confirmation. Any answer other than Yes returns
                                                                          // from the whole callback, so the products after it
                                                                          // in the selection are not processed either.
                                                                          if (
                                                                              Itens.Itens.Select(
                                                                                  y =>
                                                                                  y.Dto.ProdutoEmpresaReferencia)
                                                                                   .Contains(produtoServico.Id))
                                                                          {
                                                                              if (DialogoFactory
                                                                                      .MostrarDialogoSimNao(
                                                                                          string.Format(
                                                                                              "Produto '{0}' já existente no cardápio, deseja adicionar novamente?",
                                                                                              produtoServico
                                                                                                  .ProdutoServico
                                                                                                  .Descricao),
                                                                                          false) !=
                                                                                  MessageBoxResult.Yes
                                                                                  )
                                                                              {
                                                                                  return;
                                                                              }
                                                                          }

                                                                          Produtos.Adicionar(produtoServico);
                                                                          // DescricaoTela has no setter, so its change is
                                                                          // announced here after each product is accepted.
                                                                          RaisePropertyChanged(() => DescricaoTela);
                                                                      }
                                                                      catch (Exception exception)
                                                                      {
                                                                          HelperException.ShowLastException(exception);
                                                                      }
                                                                  }
                                                              },
                                                          true);
            }
        }

        public Lista<ProdutoServicoEmpresaDto> Produtos
        {
            get
            {
                return GetProperty(() => Produtos);
            }
            set
            {
                SetProperty(() => Produtos, value);
            }
        }

        public string DescricaoTela
        {
            get
            {
                // With zero or one product the text is the description of
                // Produtos.ItemSelecionado, or empty when that is missing. With more, it is the
                // count message: three products give "3 Produtos selecionados(as)".
                return Produtos.Numero <= 1 ? Produtos?.ItemSelecionado?.ProdutoServico?.Descricao ?? string.Empty : string.Format("{0} Produtos selecionados(as)", Produtos.Numero);
            }
        }

        /// <summary>
        /// The one quantity given to every item created by the next Adicionar call.
        /// </summary>
        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        /// <summary>
        /// A target that is not a CardapioDto is left untouched.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoCardapio = dto as CardapioDto;
            if (HelperObject.IsNull(dtoCardapio))
                return;

            // Ordem is renumbered from the current position starting at 1: the third item in the
            // list gets Ordem 3. Reordering and sorting therefore take effect only here.
            foreach (var item in Itens.Itens)
            {
                item.Dto.Ordem = Itens.Indice(item) + 1;
            }

            dtoCardapio.ItensCardapio = Itens.Itens.Select(x => x.Dto).ToListEmptyWhenNull();
            // Observations are copied from this view model's own DTO, where the observations panel
            // stored them.
            dtoCardapio.Observacoes = Dto.Observacoes;
            base.AtualizarDto(ref dtoCardapio);
        }

        /// <summary>
        /// An open panel makes the whole view model invalid, so Gravar must close it first.
        /// </summary>
        public override bool Valid => base.Valid && FichaViewModel == null;

        #endregion
        #region Comandos  

        /// <summary>
        /// Enabled only under the PodeAdicionar rule: a non-empty DescricaoTela and a positive
        /// Quantidade.
        /// </summary>
        public ICommand AdicionarCommand { get; set; }
        public ICommand MoverParaCimaCommand { get; set; }
        public ICommand MoverParaBaixoCommand { get; set; }
        public ICommand ObservacoesCommand { get; set; }
        public ICommand AdicionaisCommand { get; set; }
        public ICommand GravarCommand { get; set; }
        public ICommand RemoverItemCommand { get; set; }
        /// <summary>
        /// Expects the item whose product description should be copied as the command parameter.
        /// </summary>
        public ICommand CopiarProdutoEmpresaReferenciaItemCommand { get; set; }
        public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }
        /// <summary>
        /// Sorts alphabetically by DescricaoTela and is always enabled.
        /// </summary>
        public ICommand OrdenarCommand { get; set; }
        /// <summary>
        /// Opens the components panel and is enabled under the PodeEditarComponentes rule.
        /// </summary>
        public ICommand ComponentesCommand { get; set; }

        #endregion


    }
}
