/*
 * Represents a "32" line that carries one invoice reference: a state code, a tax ID, a state
 * registration, a date, a model, a series, a subseries, a number and a value. Criar gives a
 * default instance. Each Com* method sets one property on the current object and returns a fresh
 * copy from Build. ObterLinha concatenates Tipo with each property formatted by Formatos and ends
 * with a blank filler.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro32
        : Interfaces.IRegistro
    {
        /// <summary>
        /// Until they are set, the strings stay null, Numero and Valor stay 0, and DataNotaFiscal
        /// stays at DateTime.MinValue.
        /// </summary>
        private Registro32()
        {
        }

        /// <summary>
        /// Parameter order must match the Build call. Six strings sit in this list, so swapping two
        /// of them would compile without any warning.
        /// </summary>
        private Registro32(string siglaufremetentedestinatario, string cnpjcpf, string inscricaoestadual, DateTime datanotafiscal, string modelo, string serie, string subserie, long numero, decimal valor)
        {
            SiglaUfRemetenteDestinatario = siglaufremetentedestinatario;
            CnpjCpf = cnpjcpf;
            InscricaoEstadual = inscricaoestadual;
            DataNotaFiscal = datanotafiscal;
            Modelo = modelo;
            Serie = serie;
            Subserie = subserie;
            Numero = numero;
            Valor = valor;
        }

        public string Tipo
        {
            get { return "32"; }
        }

        public string SiglaUfRemetenteDestinatario { get; protected set; }
        public string CnpjCpf { get; protected set; }
        public string InscricaoEstadual { get; protected set; }
        public DateTime DataNotaFiscal { get; protected set; }
        public string Modelo { get; protected set; }
        public string Serie { get; protected set; }
        public string Subserie { get; protected set; }
        public long Numero { get; protected set; }
        public decimal Valor { get; protected set; }

        public static Registro32 Criar()
        {
            return new Registro32();
        }

        protected Registro32 Build()
        {
            return new Registro32(SiglaUfRemetenteDestinatario, CnpjCpf, InscricaoEstadual, DataNotaFiscal, Modelo, Serie, Subserie, Numero, Valor);
        }

        public Registro32 ComSiglaUfRemetenteDestinatario(string siglaufremetentedestinatario)
        {
            SiglaUfRemetenteDestinatario = siglaufremetentedestinatario;
            return Build();
        }

        public Registro32 ComCnpjCpf(string cnpjcpf)
        {
            CnpjCpf = cnpjcpf;
            return Build();
        }

        public Registro32 ComInscricaoEstadual(string inscricaoestadual)
        {
            InscricaoEstadual = inscricaoestadual;
            return Build();
        }

        /// <summary>
        /// The date is not checked. A record built without this call passes DateTime.MinValue to
        /// FormatarDataDDMMAAAA.
        /// </summary>
        public Registro32 ComDataNotaFiscal(DateTime datanotafiscal)
        {
            DataNotaFiscal = datanotafiscal;
            return Build();
        }

        public Registro32 ComModelo(string modelo)
        {
            Modelo = modelo;
            return Build();
        }

        public Registro32 ComSerie(string serie)
        {
            Serie = serie;
            return Build();
        }

        public Registro32 ComSubserie(string subserie)
        {
            Subserie = subserie;
            return Build();
        }

        /// <summary>
        /// Numero is a long, and it is written with the numeric overload given 6, true and a space.
        /// </summary>
        public Registro32 ComNumero(long numero)
        {
            Numero = numero;
            return Build();
        }

        public Registro32 ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        /// <summary>
        /// Fields are joined with no separators, so the size given to each Formatos call fixes
        /// where the next one starts. The final call formats an empty string with 191 to fill out
        /// the tail of the line.
        /// </summary>
        public string ObterLinha()
        {
            return string.Empty
                + Tipo
                + Formatos.FormatarAlfanumerico(SiglaUfRemetenteDestinatario, 2, true, ' ')
                + Formatos.FormatarAlfanumerico(CnpjCpf, 14, true, ' ')
                + Formatos.FormatarAlfanumerico(InscricaoEstadual, 15, true, ' ')
                + Formatos.FormatarDataDDMMAAAA(DataNotaFiscal)
                + Formatos.FormatarAlfanumerico(Modelo, 2, true, ' ')
                + Formatos.FormatarAlfanumerico(Serie, 2, true, ' ')
                + Formatos.FormatarAlfanumerico(Subserie, 2, true, ' ')
                + Formatos.FormatarNumerico(Numero, 6, true, ' ')
                + Formatos.FormatarNumerico(Valor, 2, 12)
                + Formatos.FormatarAlfanumerico("", 191, true, ' ');
        }
    }
}
