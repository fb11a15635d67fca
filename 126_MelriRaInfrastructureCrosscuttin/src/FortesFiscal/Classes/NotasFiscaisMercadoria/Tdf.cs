/*
 * Models a "TDF" fixed-layout line carrying a title, a due date and the retained COFINS, PIS, CSL
 * and IRPJ amounts, built through the same fluent chain as the other records. Each Com* method
 * sets the value on the receiver and then returns a new copy made by Build. Alongside the line
 * fields, the type holds a sequence of Btd and one Ddf, which are copied between snapshots but not
 * written by ObterLinha.
 */
using System;
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Tdf : IRegistro
    {
        /// <summary>
        /// Reached only through Build. Btd and Ddf are passed by reference, so every snapshot in a
        /// chain shares the same collection and Ddf object.
        /// </summary>
        private Tdf(string titulo, DateTime datavencimento, decimal valortitulo, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valorirpjretido, IEnumerable<Btd> btd, Ddf ddf)
        {
            Titulo = titulo;
            DataVencimento = datavencimento;
            ValorTitulo = valortitulo;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorIrpjRetido = valorirpjretido;
            Btd = btd;
            Ddf = ddf;
        }

        /// <summary>
        /// Used by Criar. It leaves Titulo null, DataVencimento at DateTime.MinValue, amounts at 0,
        /// and Btd and Ddf null.
        /// </summary>
        private Tdf()
        {
        }

        public string Tipo
        {
            get { return "TDF"; }
        }

        public string Titulo { get; protected set; }
        public DateTime DataVencimento { get; protected set; }
        public decimal ValorTitulo { get; protected set; }
        public decimal ValorCofinsRetido { get; protected set; }
        public decimal ValorPisRetido { get; protected set; }
        public decimal ValorCslRetido { get; protected set; }
        public decimal ValorIrpjRetido { get; protected set; }
        /// <summary>
        /// This property is not enumerated or checked anywhere in this class. It may be null if
        /// ComBtd was never called.
        /// </summary>
        public IEnumerable<Btd> Btd { get; protected set; }
        public Ddf Ddf { get; protected set; }

        /// <summary>
        /// Writes only the prefix, the title, the due date and the five amounts, in this order. Btd
        /// and Ddf are left out of this line. An unset DataVencimento reaches FormatarData as
        /// DateTime.MinValue.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                Formatos.FormatarAlfanumerico(Titulo, 20) +
                Formatos.FormatarData(DataVencimento) +
                Formatos.FormatarNumerico(ValorTitulo, 2) +
                Formatos.FormatarNumerico(ValorCofinsRetido, 2) +
                Formatos.FormatarNumerico(ValorPisRetido, 2) +
                Formatos.FormatarNumerico(ValorCslRetido, 2) +
                Formatos.FormatarNumerico(ValorIrpjRetido, 2);
        }

        /// <summary>
        /// Argument order must match the private constructor, in which five decimals sit side by
        /// side.
        /// </summary>
        protected Tdf Build()
        {
            return new Tdf(Titulo, DataVencimento, ValorTitulo, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorIrpjRetido, Btd, Ddf);
        }

        public static Tdf Criar()
        {
            return new Tdf();
        }

        public Tdf ComTitulo(string titulo)
        {
            Titulo = titulo;
            return Build();
        }

        public Tdf ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;
            return Build();
        }

        public Tdf ComValorTitulo(decimal valortitulo)
        {
            ValorTitulo = valortitulo;
            return Build();
        }

        public Tdf ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;
            return Build();
        }

        public Tdf ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;
            return Build();
        }

        public Tdf ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;
            return Build();
        }

        public Tdf ComValorIrpjRetido(decimal valorirpfretido)
        {
            ValorIrpjRetido = valorirpfretido;
            return Build();
        }

        /// <summary>
        /// Stores the given sequence reference as is, without copying or enumerating it. A lazy
        /// query passed here is evaluated each time a caller enumerates Btd.
        /// </summary>
        public Tdf ComBtd(IEnumerable<Btd> btd)
        {
            Btd = btd;
            return Build();
        }

        public Tdf ComDdf(Ddf ddf)
        {
            Ddf = ddf;
            return Build();
        }
    }
}
