/*
 * Builds up the add-ons and notes chosen for one quick-menu item and keeps a running price in
 * TotalItens. SelecionouItemMenuRapido must run first: it clears earlier choices and sets
 * ItemMenuRapidoViewModel, which TotalizarPreco reads. Adding an add-on checks its own maximum and
 * its group's maximum. It then asks RecalcularItens to even out prices in groups priced by their
 * dearest item, and re-totals. Notes toggle on and off and feed a grouped summary. F2 and Esc go
 * to the abstract Confirmar and Abandonar methods, which subclasses implement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Restaurante;

namespace Otus.Infraestrutura.ViewModels.MenuRapido
{
    /// <summary>
    ///     Trabalha o ItemMenuRapidoEmpresaViewModel que é a junção de
    ///     ItemMenuRapidoEmpresaDto com o ProdutoServicoEmpresa.
    /// </summary>
    public abstract class PainelMenuRapidoAdicionaisBase :
        UpdateViewBindableBase, IPainel
    {
        protected readonly IEventPublisher EventPublisher;
        /// <summary>
        /// Each selected add-on gets this callback, so a quantity change made on the add-on itself
        /// re-totals the price here.
        /// </summary>
        private readonly Action _alterouQuantidade;

        protected PainelMenuRapidoAdicionaisBase(IEventPublisher eventPublisher)
        {
            EventPublisher = eventPublisher;
            AdicionarItemCommand = new DelegateCommand<ItemMenuRapidoAdicionalViewModel>(Adicionar,
                item => item.IsNotNull());
            AdicionarObservacaoCommand = new DelegateCommand<ObservacaoViewModel>(Adicionar);
            AdicionarObservacaoDigitadaCommand = new DelegateCommand(AdicionarObservacaoDigitada);
            RemoverAdicionalCommand = new DelegateCommand<ItemMenuRapidoAdicionalSelecionadoViewModel>(RemoverItem,
                item => item.IsNotNull());
            F2Command = new DelegateCommand(Confirmar);
            EscCommand = new DelegateCommand(Abandonar);
            Selecionados = new Lista<ItemMenuRapidoAdicionalSelecionadoViewModel>();
            Observacoes = new Lista<ObservacaoViewModel>();
            // The notes summary depends on this handler, because nothing else raises a change for
            // ResumoObservacoesAgrupadas.
            Observacoes.AlterouEvent += ObservacoesOnAlterouEvent;
            _alterouQuantidade = () =>
            {
                TotalizarPreco();
            };

            // Layout is chosen once, from the main window width at construction. A window of 1366
            // gives width 350, font 22 and scale 1. A window of 1024 gives width 280, font 19 and
            // scale 0.8. The main window must already exist when a panel is built.
            Width = Application.Current.MainWindow.ActualWidth >= 1280
                  ? new GridLength(350)
                  : new GridLength(280);

            FontSize = Application.Current.MainWindow.ActualWidth >= 1280 ? 22 : 19;
                
            Scale = Application.Current.MainWindow.ActualWidth >= 1280
                    ? new ScaleTransform(1, 1)
                    : new ScaleTransform(0.8, 0.8);
        }

        private void ObservacoesOnAlterouEvent(object sender, IEnumerable<ObservacaoViewModel> observacaoViewModels)
        {
            RaisePropertyChanged(() => ResumoObservacoesAgrupadas);
        }

        public decimal TotalItens
        {
            get { return GetProperty(() => TotalItens); }
            set { SetProperty(() => TotalItens, value); }
        }

        public String TextoObservacao
        {
            get { return GetProperty(() => TextoObservacao); }
            set { SetProperty(() => TextoObservacao, value); }
        }

        public GridLength Width
        {
            get { return GetProperty(() => Width); }
            set { SetProperty(() => Width, value); }
        }

        public double FontSize
        {
            get { return GetProperty(() => FontSize); }
            set { SetProperty(() => FontSize, value); }
        }

        public ScaleTransform Scale
        {
            get { return GetProperty(() => Scale); }
            set { SetProperty(() => Scale, value); }
        }

        public Lista<ItemMenuRapidoGrupoAdicionalViewModel> GruposAdicionais { get; set; }

        public Lista<ItemMenuRapidoAdicionalSelecionadoViewModel> Selecionados { get; set; }

        public Lista<ObservacaoViewModel> Observacoes { get; set; }

        public IEnumerable<String> ResumoObservacoesAgrupadas
        {
            get
            {
                // Notes are grouped by their group description. For example, two notes under
                // OBSERVAÇÕES become the single line "OBSERVAÇÕES: a, b". With no notes the result
                // is empty.
                return Observacoes.IsNotNull() && Observacoes.Itens.Any()
                           ? Observacoes.Itens.GroupBy(o => o.DescricaoGrupo).Select(g => $"{g.Key}: {string.Join(", ", g.Select(o => o.Descricao))}")
                           : Enumerable.Empty<string>();
            }
        }

        public ItemMenuRapidoViewModel ItemMenuRapidoViewModel { get; protected set; }

        public String DescricaoBotaoConfirmar
        {
            get
            {
                // The button reads "Pular" (skip) while no add-on and no note is chosen, and
                // "Confirmar" otherwise.
                if (!Selecionados.Itens.Any() && !Observacoes.Itens.Any())
                    return "Pular";

                return "Confirmar";
            }
        }

        public void RemoverItem(ItemMenuRapidoAdicionalSelecionadoViewModel itemMenuRapidoViewModel)
        {
            Selecionados.Remover(itemMenuRapidoViewModel);
            // The removed add-on is passed so that its group's prices are recomputed from the
            // add-ons still selected. In a group with 10 and 14, removing the 14 leaves the other
            // at 10.
            RecalcularItens(itemMenuRapidoViewModel);
            TotalizarPreco();
        }

        protected void SelecionouItemMenuRapido(ItemMenuRapidoViewModel itemMenuRapidoViewModel)
        {
            // Clears the previous item's choices before switching items, so selections never carry
            // over to the next item.
            Selecionados.Limpar();
            Observacoes.Limpar();
            ItemMenuRapidoViewModel = itemMenuRapidoViewModel;
            GruposAdicionais = itemMenuRapidoViewModel.GruposAdicionais;
            // GruposAdicionais is a plain property with no change notification. Views pick up the
            // new groups only through other refreshes.
            GruposAdicionais.PosicionarNoPrimeiro();
            TotalizarPreco();
        }

        public decimal TotalizarPreco()
        {
            // Items flagged ItemBase start from zero. Other items start from the product's current
            // sale price.
            var precoBase = ItemMenuRapidoViewModel.ItemMenuRapido.ItemBase ? decimal.Zero : ItemMenuRapidoViewModel.ItemMenuRapido.ProdutoServicoEmpresa.Preco.PrecoVendaVigente;
            var precoAdicionais = Selecionados.Itens.Sum(x => x.TotalConsiderar);
            var totalPrecoItem = precoBase + precoAdicionais;
            // The total never drops below the base price. With a base of 20 and add-ons summing to
            // -5, the sum is 15, so the total becomes 20. The result is stored in TotalItens and
            // also returned.
            return TotalItens = totalPrecoItem < precoBase ? ItemMenuRapidoViewModel.ItemMenuRapido.ItemBase ? decimal.Zero : ItemMenuRapidoViewModel.ItemMenuRapido.ProdutoServicoEmpresa.Preco.PrecoVendaVigente : totalPrecoItem;
        }

        /// <summary>
        /// Adds an add-on, or raises its quantity if the same product is already selected. Both the
        /// add-on's own maximum and its group's maximum are enforced.
        /// </summary>
        private void Adicionar(ItemMenuRapidoAdicionalViewModel itemMenuRapidoAdicionalViewModel)
        {
            // verifica se o Adicioanl já foi adicionado e caso esteja atualiza a quantidade
            if (Selecionados.Itens.Any(x => x.ItemAdicionalMenuRapido.ProdutoEmpresaReferencia.Equals(itemMenuRapidoAdicionalViewModel.ItemAdicionalMenuRapido.ProdutoEmpresaReferencia)))
            {
                // verifica se chegou ao máximo de quantidade permitida para este adicional
                if (Selecionados.Itens.Where(x => x.ItemAdicionalMenuRapido.ProdutoEmpresaReferencia
                                                   .Equals(itemMenuRapidoAdicionalViewModel.ItemAdicionalMenuRapido.ProdutoEmpresaReferencia))
                                 .Sum(x => x.Quantidade) == itemMenuRapidoAdicionalViewModel.ItemAdicionalMenuRapido.QuantidadeMaxima)
                {
                    // The check is equality on the summed quantity. Once the total reaches
                    // QuantidadeMaxima exactly, every further add is refused.
                    DialogoFactory.MostrarDialogoConfirma("Quantidade máxima atingida!", false, HorizontalAlignment.Center);
                    return;
                }

                // Only the first matching selection is incremented. Its own callback then
                // re-totals the price, and the group limit below is not consulted on this path.
                Selecionados.Itens.FirstOrDefault(x => x.ItemAdicionalMenuRapido.ProdutoEmpresaReferencia
                                                        .Equals(itemMenuRapidoAdicionalViewModel.ItemAdicionalMenuRapido.ProdutoEmpresaReferencia)).AumentarQuantidadeCommand.Execute(1);
                return;
            }

            // valida se existe algum limite para o grupo deste adicional e se ele já esta ocupado pelo máximo de qtde do grupo
            var qtdeAdicionaisGrupo = Selecionados.Itens.Where(x => x.Grupo.GrupoMenuReferencia
                                                                     .Equals(itemMenuRapidoAdicionalViewModel.Grupo.GrupoMenuReferencia))
                                                  .Sum(y => y.Quantidade);

            // A group maximum of zero means the group has no limit.
            if (itemMenuRapidoAdicionalViewModel.Grupo.QuantidadeMaxima > 0)
            {
                // A new add-on counts as at least one unit, or as its minimum if that is larger.
                // With a group maximum of 3, 2 units already taken and a minimum of 2: 2 + 2 = 4 >
                // 3, so the add is refused.
                if (qtdeAdicionaisGrupo + (itemMenuRapidoAdicionalViewModel.ItemAdicionalMenuRapido.QuantidadeMinima > decimal.One
                                               ? itemMenuRapidoAdicionalViewModel.ItemAdicionalMenuRapido.QuantidadeMinima
                                               : decimal.One) >
                    itemMenuRapidoAdicionalViewModel.Grupo.QuantidadeMaxima)
                {
                    DialogoFactory.MostrarDialogoConfirma("Quantidade máxima do grupo atingida!", false, HorizontalAlignment.Center);
                    return;
                }
            }

            var itemMenuRapidoAdicionalSelecionadoViewModel = new ItemMenuRapidoAdicionalSelecionadoViewModel(itemMenuRapidoAdicionalViewModel, _alterouQuantidade);
            Selecionados.Adicionar(itemMenuRapidoAdicionalSelecionadoViewModel);
            RaisePropertyChanged(() => DescricaoBotaoConfirmar);
            RecalcularItens(itemMenuRapidoAdicionalSelecionadoViewModel);
            TotalizarPreco();
        }

        /// <summary>
        /// Toggles a preset note, matched on DescricaoCompleta. Picking the same note again removes
        /// it.
        /// </summary>
        private void Adicionar(ObservacaoViewModel observacaoViewModel)
        {
            if (Observacoes.Itens.Any(x => x.DescricaoCompleta.Equals(observacaoViewModel.DescricaoCompleta)))
            {
                Observacoes.Remover(Observacoes.Itens.FirstOrDefault(x => x.DescricaoCompleta
                                                                             .Equals(observacaoViewModel.DescricaoCompleta)));
            }
            else
            {
                Observacoes.Adicionar(observacaoViewModel);
            }
                
            RaisePropertyChanged(() => DescricaoBotaoConfirmar);
        }

        /// <summary>
        /// Toggles the typed text as a note in the OBSERVAÇÕES group, matching on Descricao. The
        /// text box is cleared after each toggle.
        /// </summary>
        private void AdicionarObservacaoDigitada()
        {
            if (Observacoes.Itens.Any(x => x.Descricao.Equals(TextoObservacao)))
            {
                Observacoes.Remover(Observacoes.Itens.FirstOrDefault(x => x.Descricao
                                                                            .Equals(TextoObservacao)));
            }
            else
            {
                Observacoes.Adicionar(new ObservacaoViewModel("OBSERVAÇÕES", TextoObservacao));
            }

            TextoObservacao = string.Empty;
            RaisePropertyChanged(() => DescricaoBotaoConfirmar);
        }

        /// <summary>
        /// Applies only to groups flagged UtilizarItemMaiorValor. Every selected add-on in the
        /// group is repriced to the highest current sale price among them. With add-ons at 10 and
        /// 14, both become 14. If the group has nothing selected, the loop does not run.
        /// </summary>
        public void RecalcularItens(ItemMenuRapidoAdicionalSelecionadoViewModel itemMenuRapidoViewModel)
        {
            if (!itemMenuRapidoViewModel.Grupo.UtilizarItemMaiorValor)
                return;

            foreach (var itemViewModel in Selecionados.Itens.Where(x => x.Grupo.GrupoMenuReferencia
                                                                         .Equals(itemMenuRapidoViewModel.Grupo.GrupoMenuReferencia))
            )
            {
                var novoPreco = Selecionados.Itens.Where(x => x.Grupo.GrupoMenuReferencia
                                                               .Equals(itemMenuRapidoViewModel.Grupo.GrupoMenuReferencia))
                                            .Max(x => x.ItemAdicionalMenuRapido.ProdutoServicoEmpresa.Preco.PrecoVendaVigente);
                itemViewModel.AtualizarPreco(novoPreco);
            }
        }

        public void FecharMethod()
        {
        }

        public void Load()
        {
        }

        public void UnLoad()
        {
        }

        /// <summary>
        /// Returning false blocks going back from this panel.
        /// </summary>
        public Boolean PodeVoltar()
        {
            return false;
        }

        public ICommand<ItemMenuRapidoAdicionalViewModel> AdicionarItemCommand { get; set; }

        public ICommand<ObservacaoViewModel> AdicionarObservacaoCommand { get; set; }

        public ICommand AdicionarObservacaoDigitadaCommand { get; set; }

        public ICommand F2Command { get; set; }

        public ICommand EscCommand { get; set; }

        public ICommand<ItemMenuRapidoAdicionalSelecionadoViewModel> RemoverAdicionalCommand { get; set; }

        /// <summary>
        /// Called by F2. Subclasses decide what confirming the choices does.
        /// </summary>
        protected abstract void Confirmar();
        /// <summary>
        /// Called by Esc.
        /// </summary>
        protected abstract void Abandonar();
    }
}
