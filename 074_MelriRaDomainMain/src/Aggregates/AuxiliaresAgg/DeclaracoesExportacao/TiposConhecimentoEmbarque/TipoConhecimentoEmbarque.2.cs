/*
 * Serves as the base for the derived types such as Awb or Mbl. Each of them fixes a numeric code
 * and a label, which CodigoDescricao holds, plus an enum member kept here and exposed read-only
 * through Tipo.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Data.Core.Exceptions;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class TipoConhecimentoEmbarque : CodigoDescricao
    {
        /// <summary>
        /// Hidden from debugger variable views, so read the value through Tipo.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TipoConhecimentoEmbarqueEnum _tipo;
        public TipoConhecimentoEmbarque(int codigo, string descricao, TipoConhecimentoEmbarqueEnum tipo) : base(codigo, descricao)
        {
            _tipo = tipo;
        }

        /// <summary>
        /// This property is virtual, so a derived type may override it. The base returns the enum
        /// member given at construction.
        /// </summary>
        public virtual TipoConhecimentoEmbarqueEnum Tipo { get { return _tipo; } }
    }
}
