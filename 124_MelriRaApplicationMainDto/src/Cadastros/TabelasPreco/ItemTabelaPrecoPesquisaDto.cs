/*
 * Flat row for searching price-table entries. It carries sale price, cost, average cost and table
 * price, the product or service description and internal code, a commission percentage and an
 * operation descriptor. String and operation fields start as an empty string or a
 * TipoOperacaoDtoNull and refuse null, so these getters succeed on a new instance. ToText combines
 * description and code into one lowercased text for the row.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.TabelasPreco
{
    public class ItemTabelaPrecoPesquisaDto : BaseDto
    {
        #region Attributes

        private string _precoReferencia = string.Empty;
        private string _produtoServicoDescricao = string.Empty;
        private string _produtoServicoCodigoInterno = string.Empty;
        private TipoOperacaoDto _tipoOperacaoDto = new TipoOperacaoDtoNull();

        #endregion

        #region Properties

        public string PrecoReferencia
        {
            get
            {
                if (_precoReferencia == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoPesquisaDto::PrecoReferencia()"));
                return _precoReferencia;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoPesquisaDto::PrecoReferencia()"));
                _precoReferencia = value;
            }
        }

        /// <summary>
        /// PrecoVenda, PrecoCusto, CustoMedio and Preco are independent unguarded decimals
        /// defaulting to 0; no member here derives one from another.
        /// </summary>
        public decimal PrecoVenda { get; set; }

        public decimal PrecoCusto { get; set; }

        public decimal CustoMedio { get; set; }

        /// <summary>
        /// The description and internal code are the two inputs of ToText; leaving either as the
        /// default empty string still yields a joined value with its separating space.
        /// </summary>
        public string ProdutoServicoDescricao
        {
            get
            {
                if (_produtoServicoDescricao == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoPesquisaDto::ProdutoServicoDescricao()"));
                return _produtoServicoDescricao;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoPesquisaDto::ProdutoServicoDescricao()"));
                _produtoServicoDescricao = value;
            }
        }

        public string ProdutoServicoCodigoInterno
        {
            get
            {
                if (_produtoServicoCodigoInterno == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoPesquisaDto::ProdutoServicoCodigoInterno()"));
                return _produtoServicoCodigoInterno;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoPesquisaDto::ProdutoServicoCodigoInterno()"));
                _produtoServicoCodigoInterno = value;
            }
        }

        public decimal Preco { get; set; }

        public decimal PercentualComissaoItem { get; set; }

        public TipoOperacaoDto TipoOperacao
        {
            get
            {
                if (_tipoOperacaoDto == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TipoOperacaoDto MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoPesquisaDto::TipoOperacao()"));
                return _tipoOperacaoDto;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TipoOperacaoDto MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoPesquisaDto::TipoOperacao()"));
                _tipoOperacaoDto = value;
            }
        }

        #endregion

        #region ToText

        /// <summary>
        /// Builds the text as description, one space and code, then passes it through
        /// HelperString.RemoveDiacritics and lowercases it with the current culture. Example:
        /// description "Café Moído" and code "A12" join to "Café Moído A12" before the helper runs,
        /// and ToLower then lowers any remaining capitals. With both fields empty the joined string
        /// is a single space. The array fixes the order as description then code, so swapping its
        /// elements changes every produced text.
        /// </summary>
        public string ToText
        {
            get
            {
                string[] partes = new string[2] { ProdutoServicoDescricao, ProdutoServicoCodigoInterno };
                string toText = HelperString.RemoveDiacritics(string.Join(" ", partes)).ToLower();
                if (toText == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoPesquisaDto::ToText()"));
                return toText;
            }
        }

        #endregion
    }
}
