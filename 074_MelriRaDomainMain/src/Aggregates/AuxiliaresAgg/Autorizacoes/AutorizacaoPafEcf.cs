/*
 * An Autorizacao whose parameterless constructor stamps Data with the local current time and
 * leaves the right and the user name unset.
 */
using MelriRa.Infrastructure.Crosscutting.Right;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes
{
    public class AutorizacaoPafEcf : Autorizacao
    {
        #region Construtores

        public AutorizacaoPafEcf()
        {
            Data = DateTime.Now;
        }
        #endregion Construtores
    }
}
