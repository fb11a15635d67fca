/*
 * Lets the user pick a stock type and quantity for a production order's finished product, and
 * writes the choice back into the wrapped DTO's EstoqueSaida. ProjectedAsViewModel builds either a
 * combo of stock types or a single fixed type. It then wires change handlers that funnel every
 * update through AlterouItemSelecionado. Dispose detaches whichever of the two setups was built.
 */
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using System;
using System.ComponentModel;
using System.Windows;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class EstoqueProdutoProduzidoViewModel : ViewModelDtoBase<ItemEstoqueOrdemProducaoDto>
    {
        #region Propriedades

        public TipoEstoqueNormalComboBoxViewModel TiposEstoque { get; set; }
        public TipoEstoqueBaseViewModel TipoEstoque { get; set; }
        public bool TipoVisivel { get; set; }

        /// <summary>
        /// Validation rejects zero and negatives, so a fresh item counts as invalid until a
        /// positive quantity arrives from a stock type.
        /// </summary>
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O campo 'Quantidade' deve ser maior que zero.")]
        public Decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            // The callback copies the new value into whatever object EstoqueSaida currently points
            // to, so EstoqueSaida has to be replaced before this setter runs.
            set { SetProperty(() => Quantidade, value, () => { Dto.EstoqueSaida.Quantidade = Quantidade; }); }
        }

        #endregion

        #region Construtores

        public EstoqueProdutoProduzidoViewModel(ItemEstoqueOrdemProducaoDto dto) : base(dto)
        {
        }

        #endregion

        #region Metodos de Instancia

        public override void ProjectedAsViewModel()
        {
            // The combo is offered only when the stock is still empty and an initial stock may be
            // added: a quantity of 0 with the flag set gives the combo, while a quantity of 5
            // gives the single fixed type.
            TipoVisivel = Dto.Estoque.Quantidade.Equals(Decimal.Zero) && Dto.Estoque.PodeAdicionarEstoqueInicial;
            if (TipoVisivel)
            {
                TiposEstoque = new TipoEstoqueLoteComboBoxViewModel(Dto.Estoque);
                // Preselects the entry whose stock DTO has the same runtime type as the current
                // stock.
                TiposEstoque.Posicionar(x => x.EstoqueDto.GetType() == Dto.Estoque.GetType());
                TiposEstoque.AlterouItemSelecionadoEvent += TiposEstoqueOnAlterouItemSelecionadoEvent;

                foreach (var item in TiposEstoque.Itens)
                {
                    if (!TiposEstoque.IsNormal())
                    {
                        item.ViewModelBase.QuantidadeVisivel = Visibility.Collapsed;
                    }

                    item.ViewModelBase.PropertyChanged += ViewModelBaseOnPropertyChanged;
                    // Only normal-type entries are prefilled with the required quantity.
                    if (item.ViewModelBase.Dto.IsNormal)
                    {
                        item.ViewModelBase.Quantidade = Dto.QuantidadeNecessaria;
                    }
                }
            }
            else
            {
                // With no choice to offer, the stock type is derived from the existing output and
                // stock DTOs.
                TipoEstoque = new TipoEstoqueEntradaViewModel(Dto.EstoqueSaida, Dto.Estoque).ObterTipoEstoque().ViewModelBase;
                if (!TipoEstoque.IsNormal())
                {
                    TipoEstoque.QuantidadeVisivel = Visibility.Collapsed;
                }
                
                TipoEstoque.Dto.Quantidade = Dto.QuantidadeNecessaria;
                TipoEstoque.PropertyChanged += TipoEstoqueViewModelBaseOnPropertyChanged;

                TipoEstoque.ProjectedAsViewModel();
            }
        }

        private void TiposEstoqueOnAlterouItemSelecionadoEvent(object sender, TipoEstoque estoque)
        {
            AlterouItemSelecionado(estoque.ViewModelBase);
        }

        private void ViewModelBaseOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Compares against the name of this class's Quantidade property, which relies on the
            // item's property having the same name.
            if (propertyChangedEventArgs.PropertyName.Equals(HelperProperty.Retornar(() => Quantidade)))
            {
                // Uses the currently selected entry, not the sender, so an edit in an unselected
                // entry reapplies the selected one.
                AlterouItemSelecionado(TiposEstoque.ItemSelecionado.ViewModelBase);
            }
        }

        private void TipoEstoqueViewModelBaseOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName.Equals(HelperProperty.Retornar(() => Quantidade)))
            {
                AlterouItemSelecionado(TipoEstoque);
            }
        }

        private void AlterouItemSelecionado(TipoEstoqueBaseViewModel item)
        {
            Dto.EstoqueSaida = item.Dto;
            // Keeps the output record tied to the original stock's Id, whichever type DTO was
            // chosen.
            Dto.EstoqueSaida.Id = Dto.Estoque.Id;
            if (Dto.EstoqueSaida.IsNormal)
            {
                item.QuantidadeVisivel = Visibility.Visible;
            }
            
            // Must come last, because the setter writes into the EstoqueSaida assigned above.
            Quantidade = item.Quantidade;
        }

        public override void Dispose()
        {
            // Only one branch of ProjectedAsViewModel runs, so either reference may be null.
            if (TiposEstoque.IsNotNull())
            {
                TiposEstoque.AlterouItemSelecionadoEvent -= TiposEstoqueOnAlterouItemSelecionadoEvent;

                foreach (var item in TiposEstoque.Itens)
                {
                    item.ViewModelBase.PropertyChanged -= ViewModelBaseOnPropertyChanged;
                }

                TiposEstoque.Dispose();
            }

            if (TipoEstoque.IsNotNull())
            {
                TipoEstoque.PropertyChanged -= TipoEstoqueViewModelBaseOnPropertyChanged;
                TipoEstoque.Dispose();
            }

            base.Dispose();
        }

        #endregion
    }
}
