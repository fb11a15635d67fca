/*
 * Defines a boolean setting for grouping items when a table or customer account is imported at the
 * point of sale, built on Boleano with a fixed title.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{

    public class AgruparItensImportacaoPontoDeVendas : Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AgruparItensImportacaoPontoDeVendas(bool valor) : base(valor, "Agrupar itens na importação da mesa/conta cliente no PDV") { }

        /// <summary>
        /// Without an argument the setting starts as false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AgruparItensImportacaoPontoDeVendas() : base(false, "Agrupar itens na importação da mesa/conta cliente no PDV") { }
    }
}
