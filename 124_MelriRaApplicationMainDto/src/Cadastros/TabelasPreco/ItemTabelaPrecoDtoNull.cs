/*
 * Null-object form of a price entry: Preco and PercentualComissaoItem read 0, PrecoReferencia
 * reads an empty string and TipoOperacao reads a TipoOperacaoDtoNull. Only getters are overridden,
 * so assignments reach the base fields but are never returned here.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.TabelasPreco
{
    public class ItemTabelaPrecoDtoNull : ItemTabelaPrecoDto
    {
        #region Properties

        public override decimal Preco
        {
            get { return 0M; }
        }

        public override string PrecoReferencia
        {
            get
            {
                string empty = string.Empty;
                if (empty == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoDtoNull::PrecoReferencia()"));
                return empty;
            }
        }

        public override decimal PercentualComissaoItem
        {
            get { return 0M; }
        }

        /// <summary>
        /// A fresh TipoOperacaoDtoNull is created on every read, so the returned object is never
        /// shared between calls and edits to it do not persist.
        /// </summary>
        public override TipoOperacaoDto TipoOperacao
        {
            get
            {
                TipoOperacaoDto tipoOperacaoDtoNull;
                tipoOperacaoDtoNull = new TipoOperacaoDtoNull() ?? throw new System.InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TipoOperacaoDto MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoDtoNull::TipoOperacao()"));
                return tipoOperacaoDtoNull;
            }
        }

        #endregion
    }
}
