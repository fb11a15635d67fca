/*
 * Edits one supplier answer for a quoted item. The requested data (description, quantity, unit,
 * brand) is copied once from the ItemCotacaoDto, the answer fields are loaded from the
 * PropostaItemDto by ProjectedAsViewModel, and AtualizarDto writes them back. The setters of
 * Disponivel, PrecoUnitario and MultiploVenda run callbacks that recompute Total and re-raise
 * Alerta. Alerta applies the rules in order: no message when unavailable, then the
 * minimum-quantity check, then the multiple-of-sale adjustment.
 */
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using Otus.Infraestrutura.ViewModels;
using System.Linq.Expressions;

namespace Otus.Modulo.Cotacoes.ViewModels.Propostas
{
    /// <summary>
    ///   Um item na resposta da cotação. Os dados do pedido (o que foi solicitado)
    ///   ficam em propriedades próprias, separados dos campos da resposta.
    /// </summary>
    public class PropostaItemViewModel : ViewModelDtoBase<PropostaItemDto>
    {
        public PropostaItemViewModel()
        {
        }

        public PropostaItemViewModel(PropostaItemDto dto, ItemCotacaoDto item)
            : base(dto)
        {
            // A null item gives empty text and zero quantity. These must be set before
            // ProjectedAsViewModel, because AtualizarTotal multiplies by QuantidadeSolicitada.
            DescricaoItem = item == null ? string.Empty : item.Descricao;
            QuantidadeSolicitada = item == null ? decimal.Zero : item.Quantidade;
            UnidadeMedida = item == null ? string.Empty : item.UnidadeMedida;
            MarcaSolicitada = item == null ? string.Empty : item.Marca;

            ProjectedAsViewModel();
        }

        #region Dados do pedido

        public string DescricaoItem { get; private set; }

        public decimal QuantidadeSolicitada { get; private set; }

        public string UnidadeMedida { get; private set; }

        public string MarcaSolicitada { get; private set; }

        #endregion

        #region Resposta do fornecedor

        public bool Disponivel
        {
            get { return GetProperty(() => Disponivel); }
            // Turning availability off also zeroes the price and total through
            // AoAlterarDisponibilidade.
            set { SetProperty(() => Disponivel, value, AoAlterarDisponibilidade); }
        }

        public decimal PrecoUnitario
        {
            get { return GetProperty(() => PrecoUnitario); }
            set { SetProperty(() => PrecoUnitario, value, AtualizarTotal); }
        }

        public decimal QuantidadeMinima
        {
            get { return GetProperty(() => QuantidadeMinima); }
            set { SetProperty(() => QuantidadeMinima, value); }
        }

        public decimal MultiploVenda
        {
            get { return GetProperty(() => MultiploVenda); }
            // Total does not depend on MultiploVenda; the callback is here so that AtualizarTotal
            // re-raises Alerta.
            set { SetProperty(() => MultiploVenda, value, AtualizarTotal); }
        }

        public string MarcaOfertada
        {
            get { return GetProperty(() => MarcaOfertada); }
            set { SetProperty(() => MarcaOfertada, value); }
        }

        public int PrazoEntregaDias
        {
            get { return GetProperty(() => PrazoEntregaDias); }
            set { SetProperty(() => PrazoEntregaDias, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public decimal Total
        {
            get { return GetProperty(() => Total); }
            private set { SetProperty(() => Total, value); }
        }

        #endregion

        #region Regras da negociação

        // True quando a quantidade pedida alcança a mínima de venda do fornecedor.
        public bool AtendeQuantidade
        {
            // A minimum of zero or less means there is no minimum. With a minimum of 10 and 6
            // requested, the result is false.
            get { return QuantidadeMinima <= decimal.Zero || QuantidadeSolicitada >= QuantidadeMinima; }
        }

        // O pedido sai com o múltiplo de venda do fornecedor, não com o pedido original.
        public decimal QuantidadeAjustada
        {
            get
            {
                // Rounds up to the next multiple. With 10 requested and a multiple of 4:
                // Ceiling(2.5) = 3, so the order is 3 × 4 = 12. Without a positive multiple, the
                // requested quantity stays.
                return MultiploVenda > decimal.Zero
                    ? decimal.Ceiling(QuantidadeSolicitada / MultiploVenda) * MultiploVenda
                    : QuantidadeSolicitada;
            }
        }

        public bool AjustaPorMultiplo
        {
            get { return Disponivel && MultiploVenda > decimal.Zero && QuantidadeAjustada != QuantidadeSolicitada; }
        }

        public string Alerta
        {
            get
            {
                // The minimum-quantity message takes precedence, so the multiple adjustment only
                // shows once the minimum is met.
                if (Disponivel == false)
                {
                    return string.Empty;
                }

                if (AtendeQuantidade == false)
                {
                    return string.Format("Quantidade mínima de {0:N2} acima do solicitado", QuantidadeMinima);
                }

                if (AjustaPorMultiplo)
                {
                    return string.Format("Múltiplo de {0:N2} — o pedido sairá com {1:N2}", MultiploVenda, QuantidadeAjustada);
                }

                return string.Empty;
            }
        }

        #endregion

        public override void ProjectedAsViewModel()
        {
            // Disponivel is set first. If its callback zeroes the price, the next line still loads
            // the DTO's price.
            Disponivel = Dto.Disponivel;
            PrecoUnitario = Dto.PrecoUnitario;
            QuantidadeMinima = Dto.QuantidadeMinima;
            MultiploVenda = Dto.MultiploVenda;
            MarcaOfertada = Dto.MarcaOfertada;
            PrazoEntregaDias = Dto.PrazoEntregaDias;
            Observacao = Dto.Observacao;

            // Called explicitly so that Total reflects all loaded values whichever setter
            // callbacks actually fired.
            AtualizarTotal();
        }

        public PropostaItemDto AtualizarDto()
        {
            Dto.Disponivel = Disponivel;
            // An unavailable item is stored with price zero, whatever value the price field still
            // holds.
            Dto.PrecoUnitario = Disponivel ? PrecoUnitario : decimal.Zero;
            Dto.QuantidadeMinima = QuantidadeMinima;
            Dto.MultiploVenda = MultiploVenda;
            Dto.MarcaOfertada = MarcaOfertada;
            Dto.PrazoEntregaDias = PrazoEntregaDias;
            Dto.Observacao = Observacao;

            return Dto;
        }

        #region Acoes

        private void AoAlterarDisponibilidade()
        {
            if (Disponivel == false)
            {
                // Clearing the price keeps an unavailable item from carrying a value in the view.
                PrecoUnitario = decimal.Zero;
            }

            AtualizarTotal();

            RaisePropertyChanged(() => Alerta);
        }

        private void AtualizarTotal()
        {
            // With availability on, a price of 2.50 and 4 requested, Total is 10.00; with
            // availability off, it is zero.
            Total = Disponivel ? PrecoUnitario * QuantidadeSolicitada : decimal.Zero;

            RaisePropertyChanged(() => Alerta);
        }

        #endregion
    }
}
