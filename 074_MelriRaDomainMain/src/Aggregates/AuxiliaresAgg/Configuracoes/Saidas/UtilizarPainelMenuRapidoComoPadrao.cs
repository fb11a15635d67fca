/*
 * Defines a Boolean setting for making the 'Menu' panel the default; the valued constructor passes
 * the flag and its label to Boleano.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UtilizarPainelMenuRapidoComoPadrao : Boleano
    {
        public UtilizarPainelMenuRapidoComoPadrao(Boolean valor)
            : base(valor, "Utilizar painel 'Menu' como padrão")
        {
        }

        /// <summary>
        /// The parameterless constructor turns the setting on, though the factory default it
        /// records is false.
        /// </summary>
        public UtilizarPainelMenuRapidoComoPadrao()
        {
            Valor = true;
            ValorPadraoDeFabrica = false;
        }
    }
}
