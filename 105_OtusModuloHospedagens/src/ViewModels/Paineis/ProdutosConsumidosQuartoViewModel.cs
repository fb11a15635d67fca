/*
 * Wraps one consumed-product DTO for an editable panel row, holding the edited quantity apart from
 * the DTO. Setting the DTO copies its quantity into QuantidadeConsumida, and edits there stay
 * local until RecalcularPrecos writes them back and recomputes Total. Total is the quantity times
 * the DTO's unit price rounded to two decimals, computed the same way at construction.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public class ProdutosConsumidosQuartoViewModel : BindableBase
    {
        public ProdutosConsumidosQuartoDto ProdutosConsumidosQuarto
        {
            get => GetProperty(() => ProdutosConsumidosQuarto);
            set => SetProperty(() => ProdutosConsumidosQuarto, value, () =>
            {
                QuantidadeConsumida = ProdutosConsumidosQuarto.QuantidadeConsumida;
            });
        }

        public decimal PrecoUnitario
        {
            get => GetProperty(() => PrecoUnitario);
            set => SetProperty(() => PrecoUnitario, value);
        }

        public decimal Total
        {
            get => GetProperty(() => Total);
            set => SetProperty(() => Total, value);
        }

        public decimal QuantidadeConsumida
        {
            get => GetProperty(() => QuantidadeConsumida);
            set => SetProperty(() => QuantidadeConsumida, value);
        }

        public void RecalcularPrecos()
        {
            // Example: quantity 3 with unit price 2.341 is rounded to 2.34, giving Total 7.02.
            ProdutosConsumidosQuarto.QuantidadeConsumida = QuantidadeConsumida;
            Total = ProdutosConsumidosQuarto.QuantidadeConsumida * HelperDecimal.ArredondarParaDuasCasasDecimais(ProdutosConsumidosQuarto.PrecoUnitario);
        }

        public ProdutosConsumidosQuartoViewModel(ProdutosConsumidosQuartoDto produtosConsumidosQuarto)
        {
            ProdutosConsumidosQuarto = produtosConsumidosQuarto;
            // Copied once; Total uses the DTO's price, not this property.
            PrecoUnitario = produtosConsumidosQuarto.PrecoUnitario;
            Total = ProdutosConsumidosQuarto.QuantidadeConsumida * HelperDecimal.ArredondarParaDuasCasasDecimais(produtosConsumidosQuarto.PrecoUnitario);
        }
    }
}
