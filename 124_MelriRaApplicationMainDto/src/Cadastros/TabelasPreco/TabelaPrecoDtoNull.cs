/*
 * Null-object form of a price table. Descricao and Id are empty, commission is 0,
 * TipoItensTabelaPreco is Vista, TipoOperacao is a TipoOperacaoDtoNull and Itens is empty. The
 * inherited entity members report it as inactive, with a DateTime.MinValue inclusion date and a
 * zero TimeSpan version. Only getters are overridden, so values assigned through the inherited
 * setters are stored but never returned here, while Recalcular, which is not virtual, still
 * returns what was assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.TabelasPreco
{
    public class TabelaPrecoDtoNull : TabelaPrecoDto
    {
        #region Properties

        public override string Descricao
        {
            get
            {
                string empty = string.Empty;
                if (empty == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDtoNull::Descricao()"));
                return empty;
            }
        }

        public override decimal PercentualComissao
        {
            get { return 0M; }
        }

        public override TipoItensTabelaPreco TipoItensTabelaPreco
        {
            get { return TipoItensTabelaPreco.Vista; }
        }

        /// <summary>
        /// Each read returns a new TipoOperacaoDtoNull, so edits to the returned object do not
        /// persist.
        /// </summary>
        public override TipoOperacaoDto TipoOperacao
        {
            get
            {
                TipoOperacaoDto tipoOperacaoDtoNull;
                tipoOperacaoDtoNull = new TipoOperacaoDtoNull() ?? throw new System.InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TipoOperacaoDto MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDtoNull::TipoOperacao()"));
                return tipoOperacaoDtoNull;
            }
        }

        /// <summary>
        /// Enumerating the result yields no items, and any sequence assigned to Itens is ignored by
        /// this getter.
        /// </summary>
        public override IEnumerable<ItemTabelaPrecoDto> Itens
        {
            get
            {
                IEnumerable<ItemTabelaPrecoDto> itemTabelaPrecoDtoNull;
                itemTabelaPrecoDtoNull = Enumerable.Empty<ItemTabelaPrecoDtoNull>() ?? throw new System.InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoDto> MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDtoNull::Itens()"));
                return itemTabelaPrecoDtoNull;
            }
        }

        public override bool Ativo
        {
            get { return false; }
        }

        public override DateTime DataInclusao
        {
            get { return DateTime.MinValue; }
        }

        public override string Id
        {
            get
            {
                string empty = string.Empty;
                if (empty == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDtoNull::Id()"));
                return empty;
            }
        }

        /// <summary>
        /// TimeSpan.Zero is reported as the version regardless of any assigned value.
        /// </summary>
        public override TimeSpan Versao
        {
            get { return TimeSpan.Zero; }
        }

        #endregion
    }
}
