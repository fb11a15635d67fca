/*
 * Defines a selection setting that holds the default CFOP for operations outside the state as a
 * reference code plus description, with a fixed title passed to Selecao.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    using Tipos;

    public class CfopPadraoNfeMobileForaEstado : Selecao
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CfopPadraoNfeMobileForaEstado(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "CFOP para operação fora do estado") { }

        /// <summary>
        /// The default uses reference "6929" with the same description text as the in-state
        /// counterpart.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CfopPadraoNfeMobileForaEstado() : base("6929", "LANÇTO EFETUADO EM DECORRÊNCIA DE EMISSÃO DE DOCUMENTO FISCAL RELATIVO A VENDA A CONSUMIDOR.", "CFOP para operação fora do estado") { }
    }
}
