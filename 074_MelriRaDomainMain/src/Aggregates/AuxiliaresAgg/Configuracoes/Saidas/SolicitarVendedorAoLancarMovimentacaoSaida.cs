/*
 * Defines a Boolean setting for asking for a seller when a new outgoing movement starts; the
 * valued constructor hands the flag and that label to Boleano.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SolicitarVendedorAoLancarMovimentacaoSaida : Boleano
    {
        public SolicitarVendedorAoLancarMovimentacaoSaida(Boolean valor)
            : base(valor, "Solicitar vendedor ao iniciar nova movimentação de saída")
        {
        }

        /// <summary>
        /// The parameterless constructor turns the flag on but records false as the factory
        /// default, so the two values start out different.
        /// </summary>
        public SolicitarVendedorAoLancarMovimentacaoSaida()
        {
            Valor = true;
            ValorPadraoDeFabrica = false;
        }
    }
}
