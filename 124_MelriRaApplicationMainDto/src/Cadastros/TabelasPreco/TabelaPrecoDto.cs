/*
 * Price table entity: description, commission percentage, item-kind setting, a default operation
 * and the collection of price entries, plus a Recalcular flag. Each reference field has a non-null
 * starting value (an empty string, a TipoOperacaoDtoNull or an empty sequence) and each of their
 * setters refuses null, so the guarded getters succeed from construction on. ToText supplies the
 * inherited display text from Descricao, and TabelaPrecoDtoNull overrides the virtual members with
 * fixed defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.TabelasPreco
{
    [KnownType(typeof (TabelaPrecoDtoNull))]
    public class TabelaPrecoDto : EntityDto
    {
        #region Attributes

        private string _descricao = string.Empty;
        private TipoOperacaoDto _tipoOperacaoDto = new TipoOperacaoDtoNull();
        /// <summary>
        /// An empty sequence of ItemTabelaPrecoDtoNull is accepted as
        /// IEnumerable&lt;ItemTabelaPrecoDto&gt; through interface covariance; because it holds no
        /// elements, the element type has no effect on enumeration.
        /// </summary>
        private IEnumerable<ItemTabelaPrecoDto> _itemTabelaPrecoDto = Enumerable.Empty<ItemTabelaPrecoDtoNull>();
        #endregion

        #region Properties

        public virtual string Descricao
        {
            get
            {
                if (_descricao == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto::Descricao()"));
                return _descricao;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto::Descricao()"));
                _descricao = value;
            }
        }

        public virtual decimal PercentualComissao { get; set; }

        public virtual TipoItensTabelaPreco TipoItensTabelaPreco { get; set; }

        public virtual TipoOperacaoDto TipoOperacao
        {
            get
            {
                if (_tipoOperacaoDto == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TipoOperacaoDto MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto::TipoOperacao()"));
                return _tipoOperacaoDto;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TipoOperacaoDto MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto::TipoOperacao()"));
                _tipoOperacaoDto = value;
            }
        }

        /// <summary>
        /// The setter keeps the given sequence reference itself, so a deferred LINQ query assigned
        /// here is re-evaluated on each enumeration, and later changes to an assigned list show
        /// through.
        /// </summary>
        public virtual IEnumerable<ItemTabelaPrecoDto> Itens
        {
            get
            {
                if (_itemTabelaPrecoDto == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoDto> MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto::Itens()"));
                return _itemTabelaPrecoDto;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.ItemTabelaPrecoDto> MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto::Itens()"));
                _itemTabelaPrecoDto = value;
            }
        }

        /// <summary>
        /// Not virtual, unlike the other data members, so TabelaPrecoDtoNull cannot fix it; it
        /// keeps whatever was assigned and is false by default.
        /// </summary>
        public bool Recalcular { get; set; }

        #endregion

        #region ToText

        /// <summary>
        /// Returns Descricao, which is an empty string on a new instance, so the display text stays
        /// empty until a description is set.
        /// </summary>
        public override string ToText
        {
            get
            {
                string toText = Descricao;
                if (toText == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto::ToText()"));
                return toText;
            }
        }

        #endregion
    }
}
