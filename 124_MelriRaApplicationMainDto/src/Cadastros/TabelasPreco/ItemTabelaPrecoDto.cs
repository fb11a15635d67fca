/*
 * One price entry of a price table: a price, a reference text, an item commission percentage and
 * an operation descriptor. Unlike the promotion record, both reference fields are initialized to
 * an empty string and a TipoOperacaoDtoNull, so a new instance reads without exceptions, while the
 * setters still reject null. KnownType lets ItemTabelaPrecoDtoNull be serialized wherever this
 * type is declared.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.TabelasPreco
{
    [KnownType(typeof (ItemTabelaPrecoDtoNull))]
    public class ItemTabelaPrecoDto
    {
        #region Attributes

        private string _precoReferencia = string.Empty;
        /// <summary>
        /// The default operation is the null-object form, which reads Desconto true, Percentual 0
        /// and BaseCalculoTabelaPreco.PercentualSobreItem from its fixed getters.
        /// </summary>
        private TipoOperacaoDto _tipoOperacaoDto = new TipoOperacaoDtoNull();

        #endregion

        #region Properties

        /// <summary>
        /// Preco and PercentualComissaoItem are unguarded decimals defaulting to 0; this class does
        /// not compute Preco from TipoOperacao.
        /// </summary>
        public virtual decimal Preco { get; set; }

        public virtual string PrecoReferencia
        {
            get
            {
                if (_precoReferencia == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoDto::PrecoReferencia()"));
                return _precoReferencia;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoDto::PrecoReferencia()"));
                _precoReferencia = value;
            }
        }

        public virtual decimal PercentualComissaoItem { get; set; }

        public virtual TipoOperacaoDto TipoOperacao
        {
            get
            {
                if (_tipoOperacaoDto == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TipoOperacaoDto MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoDto::TipoOperacao()"));
                return _tipoOperacaoDto;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TipoOperacaoDto MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoDto::TipoOperacao()"));
                _tipoOperacaoDto = value;
            }
        }

        #endregion
    }
}
