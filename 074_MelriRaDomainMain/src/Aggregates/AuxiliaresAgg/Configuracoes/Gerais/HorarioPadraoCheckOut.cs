/*
 * Date-time setting for the default check-out time. The value constructor attaches its label, and
 * the parameterless one leaves everything to the base defaults.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class HorarioPadraoCheckOut : DataHora
    {
        public HorarioPadraoCheckOut(DateTime valor) : base(valor, "Horário check-out padrão pra fim da diária") { }

        public HorarioPadraoCheckOut() : base()
        {
        }
    }
}
