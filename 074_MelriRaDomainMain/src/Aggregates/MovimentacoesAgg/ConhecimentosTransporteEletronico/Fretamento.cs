/*
 * Holds a charter type and a trip date-time, created by Criar or either public constructor. Each
 * Com method sets its value on the current instance and returns a fresh copy from Build, so a
 * chain carries previous values into each new object.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class Fretamento
    {
        public virtual TipoFretamentoCte TipoFretamento { get; protected set; }

        public virtual DateTime DataHoraViagem { get; protected set; }

        /// <summary>
        /// Leaves TipoFretamento at the enum's zero value and DataHoraViagem at DateTime.MinValue,
        /// and nothing here checks for these later.
        /// </summary>
        public Fretamento()
        {
        }

        public Fretamento(TipoFretamentoCte tipoFretamento, DateTime dataHoraViagem)
        {
            TipoFretamento = tipoFretamento;
            DataHoraViagem = dataHoraViagem;
        }

        #region Factory

        public static Fretamento Criar()
        {
            return new Fretamento();
        }

        #endregion

        #region Builder

        public virtual Fretamento ComTipoFretamento(TipoFretamentoCte tipoFretamentoCte)
        {
            TipoFretamento = tipoFretamentoCte;
            return Build();
        }

        public virtual Fretamento ComDataHoraViagem(DateTime dataHoraViagem)
        {
            DataHoraViagem = dataHoraViagem;
            return Build();
        }

        /// <summary>
        /// Public, unlike in DocumentoReferenciado, so callers can also copy an instance directly.
        /// Neither value is validated.
        /// </summary>
        public virtual Fretamento Build()
        {
            return new Fretamento(TipoFretamento, DataHoraViagem);
        }

        #endregion
    }
}
