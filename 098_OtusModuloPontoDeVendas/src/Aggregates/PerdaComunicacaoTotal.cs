/*
 * An EntityBase record that holds a single date and time, given to the constructor and changeable
 * afterwards only through its protected setter.
 */
using MelriRa.Domain.Core;
using System;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class PerdaComunicacaoTotal : EntityBase
    {
        public PerdaComunicacaoTotal(DateTime dataHoraPerdaComunicacao)
        {
            DataHoraPerdaComunicacao = dataHoraPerdaComunicacao;
        }

        public DateTime DataHoraPerdaComunicacao { get; protected set; }
    }
}
