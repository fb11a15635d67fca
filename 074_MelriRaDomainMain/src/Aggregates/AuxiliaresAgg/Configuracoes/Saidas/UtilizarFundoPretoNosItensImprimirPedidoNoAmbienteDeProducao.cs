/*
 * Defines a Boolean setting for a black background on the highlighted fields of the
 * production-area printout; the valued constructor forwards the flag and label to Boleano.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao : Boleano
    {
        public UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao(Boolean valor)
            : base(valor, "Utilizar fundo preto nos campos em destaque do ambiente de produção")
        {
        }

        /// <summary>
        /// The parameterless constructor leaves the setting off, and both Valor and
        /// ValorPadraoDeFabrica start as false.
        /// </summary>
        public UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao()
        {
            Valor = false;
            ValorPadraoDeFabrica = false;
        }
    }
}
