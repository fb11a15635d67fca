/*
 * Models one row comparing a product's ordered and delivered quantity and average unit price. It
 * derives a text summary of the quantity gap and three boolean alerts. Stored values go through
 * DevExpress ViewModelBase GetProperty/SetProperty, which raises change notifications. The derived
 * members hold no state and recompute from the stored values on every read.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.ProdutosServicos.ViewModels.RelacaoProdutoFornecedor
{
    public sealed class ComparacaoPedidoCompraItem : ViewModelBase
    {
        #region Propriedades

        public ComparacaoPedidoCompraItem()
        {

        }

        /// <summary>
        /// Assigns through the property setters, so each value is stored in the ViewModelBase
        /// property storage rather than in fields.
        /// </summary>
        public ComparacaoPedidoCompraItem(string produtoServicoEmpresaReferencia, string codigo, string barras, string descricao, decimal quantidadePedida, decimal quantidadeEntregue, decimal valorUnitarioMedioPedido, decimal valorUnitarioMedioEntregue)
        {
            ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            Codigo = codigo;
            Barras = barras;
            Descricao = descricao;
            QuantidadePedida = quantidadePedida;
            QuantidadeEntregue = quantidadeEntregue;
            ValorUnitarioMedioPedido = valorUnitarioMedioPedido;
            ValorUnitarioMedioEntregue = valorUnitarioMedioEntregue;
        }

        /// <summary>
        /// Unlike the other values, this is a plain auto-property, so setting it does not go
        /// through SetProperty and raises no change notification.
        /// </summary>
        public string ProdutoServicoEmpresaReferencia
        {
            get;
            set;
        }

        public string Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value); }
        }

        public string Barras
        {
            get { return GetProperty(() => Barras); }
            set { SetProperty(() => Barras, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public decimal QuantidadePedida
        {
            get { return GetProperty(() => QuantidadePedida); }
            set { SetProperty(() => QuantidadePedida, value); }
        }

        public decimal QuantidadeEntregue
        {
            get { return GetProperty(() => QuantidadeEntregue); }
            set { SetProperty(() => QuantidadeEntregue, value); }
        }

        public decimal ValorUnitarioMedioPedido
        {
            get { return GetProperty(() => ValorUnitarioMedioPedido); }
            set { SetProperty(() => ValorUnitarioMedioPedido, value); }
        }

        public decimal ValorUnitarioMedioEntregue
        {
            get { return GetProperty(() => ValorUnitarioMedioEntregue); }
            set { SetProperty(() => ValorUnitarioMedioEntregue, value); }
        }

        /// <summary>
        /// Reports the sign of delivered minus ordered. For example, ordered 10 and delivered 7
        /// gives -3, which falls through to the last branch and is negated to 3 for the "a menos"
        /// text. Both numeric branches pass 3 as the second argument to FormatarCampoValor.
        /// </summary>
        public string DiferencaQuantidade
        {
            get
            {
                if (QuantidadeEntregue - QuantidadePedida == 0)
                    return "Iguais";

                if (QuantidadeEntregue - QuantidadePedida > 0)
                    return string.Format("Entregue {0} a mais", HelperDecimal.FormatarCampoValor(QuantidadeEntregue - QuantidadePedida, 3));

                // Multiplying by -1 makes the shortfall positive, because the wording already says
                // "a menos".
                return string.Format("Entregue {0} a menos", HelperDecimal.FormatarCampoValor((QuantidadeEntregue - QuantidadePedida) * -1, 3));
            }
        }

        public bool AlertaQuantidadeDiferente
        {
            get { return QuantidadeEntregue != QuantidadePedida; }
        }

        public bool AlertaValorMedioDiferente
        {
            get { return ValorUnitarioMedioEntregue != ValorUnitarioMedioPedido; }
        }

        /// <summary>
        /// True whenever nothing was delivered, regardless of the ordered quantity.
        /// </summary>
        public bool AlertaQuantidadeEntregueZerada
        {
            get { return QuantidadeEntregue == 0; }
        }

        #endregion
    }
}
