/*
 * Two plain data holders: one pairs an emission date-time with a sale total, the other holds the
 * text identifiers of a product. Every member starts at a non-null default, so an unset member
 * reads as MinValue, zero or an empty string.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente
{
    public class VendaPeriodoDto
    {
        #region Public Properties

        /// <summary>
        /// DateTime.MinValue marks a date that was never set, so callers compare against it instead
        /// of testing for null.
        /// </summary>
        public DateTime DataHoraEmissao { get; set; } = DateTime.MinValue;

        public decimal Total { get; set; } = default(decimal);

        #endregion
    }

    public class UltimaVendaProdutoDto
    {
        #region Private Properties

        private string _descricaoProduto = string.Empty;
        private string _codigoInterno = string.Empty;
        private string _codigoBarras = string.Empty;

        #endregion

        #region Public Properties

        public string DescricaoProduto
        {
            get { return _descricaoProduto; }
            set { _descricaoProduto = value; }
        }

        public string CodigoInterno
        {
            get { return _codigoInterno; }
            set { _codigoInterno = value; }
        }

        public string CodigoBarras
        {
            get { return _codigoBarras; }
            set { _codigoBarras = value; }
        }

        #endregion
    }
}
