/*
 * Defines a selection setting that holds the default CFOP for operations within the state as a
 * reference code plus its description, with a fixed title passed to Selecao.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    using Tipos;

    public class CfopPadraoNfeMobileDentroEstado : Selecao
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CfopPadraoNfeMobileDentroEstado(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "CFOP para operação dentro do estado") { }

        /// <summary>
        /// The default pairs reference "5929" with the description text shown; callers can supply
        /// any other pair through the first constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CfopPadraoNfeMobileDentroEstado() : base("5929", "LANÇTO EFETUADO EM DECORRÊNCIA DE EMISSÃO DE DOCUMENTO FISCAL RELATIVO A VENDA A CONSUMIDOR.", "CFOP para operação dentro do estado") { }
    }
}
