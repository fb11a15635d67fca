/*
 * Base for record lines headed "47S". It is a generic builder in which T is the concrete subclass
 * itself, so Criar and every Com method return T and chains keep the subclass type. Each Com
 * method assigns its field on the current object and then calls the abstract Build, which the
 * subclass implements to produce the returned T. Besides the line fields, it carries sequences of
 * Registro48 and Registro49 that the base ObterLinha does not write. ObterLinha is virtual, so a
 * subclass can extend the line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// The constraint T : Registro47S&lt;T&gt;, new() lets Criar call new T(), so each subclass
    /// needs a public parameterless constructor.
    /// </summary>
    public abstract class Registro47S<T> : IRegistro47 where T : Registro47S<T>, new()
    {
        #region Construtores

        protected Registro47S()
        { }

        /// <summary>
        /// Gives subclasses one call that copies every field, including both sequences, when they
        /// implement Build.
        /// </summary>
        protected Registro47S(TipoCte tipoCte, string chaveCteReferenciado, int codigoIbgeMunicipio,
            string placa, string ufPlaca, string cnpjCpfConsignatario,
            string cnpjCpfRedespachante, int indicadorRedespacho, IEnumerable<Registro48> registros48,
            IEnumerable<Registro49> registros49)
        {
            TipoCte = tipoCte;
            ChaveCteReferenciado = chaveCteReferenciado;
            CodigoIbgeMunicipio = codigoIbgeMunicipio;
            Placa = placa;
            UfPlaca = ufPlaca;
            CnpjCpfConsignatario = cnpjCpfConsignatario;
            CnpjCpfRedespachante = cnpjCpfRedespachante;
            IndicadorRedespacho = indicadorRedespacho;
            Registros48 = registros48;
            Registros49 = registros49;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Returns new T() directly instead of going through Build. The object starts with null
        /// strings, 0 ints, TipoCte at the enum's zero value and null sequences.
        /// </summary>
        public static T Criar()
        {
            return new T();
        }

        public string Tipo => "47S";

        public TipoCte TipoCte { get; protected set; }

        public string ChaveCteReferenciado { get; protected set; }

        public int CodigoIbgeMunicipio { get; protected set; }

        public string Placa { get; protected set; }

        public string UfPlaca { get; protected set; }

        public string CnpjCpfConsignatario { get; protected set; }

        public string CnpjCpfRedespachante { get; protected set; }

        public int IndicadorRedespacho { get; protected set; }

        /// <summary>
        /// Stored as the reference passed in; the sequence is neither enumerated nor copied here.
        /// </summary>
        public IEnumerable<Registro48> Registros48 { get; protected set; }

        public IEnumerable<Registro49> Registros49 { get; protected set; }

        #endregion

        #region Criar

        /// <summary>
        /// Supplied by the subclass, and every Com method returns its result. Whether a chain
        /// yields copies or keeps mutating one object depends on that implementation.
        /// </summary>
        protected abstract T Build();

        public T ComTipoCte(TipoCte tipocte)
        {
            TipoCte = tipocte;

            return Build();
        }

        public T ComChaveCteReferenciado(string chavectereferenciado)
        {
            ChaveCteReferenciado = chavectereferenciado;

            return Build();
        }

        public T ComCodigoIbgeMunicipio(int codigoibgemunicipio)
        {
            CodigoIbgeMunicipio = codigoibgemunicipio;

            return Build();
        }

        public T ComPlaca(string placa)
        {
            Placa = placa;

            return Build();
        }

        public T ComUfPlaca(string ufplaca)
        {
            UfPlaca = ufplaca;

            return Build();
        }

        public T ComCnpjCpfConsignatario(string cnpjcpfconsignatario)
        {
            CnpjCpfConsignatario = cnpjcpfconsignatario;

            return Build();
        }

        public T ComCnpjCpfRedespachante(string cnpjcpfredespachante)
        {
            CnpjCpfRedespachante = cnpjcpfredespachante;

            return Build();
        }

        public T ComIndicadorRedespacho(int indicadorredespacho)
        {
            IndicadorRedespacho = indicadorredespacho;

            return Build();
        }

        public T ComRegistro48(IEnumerable<Registro48> registros48)
        {
            Registros48 = registros48;

            return Build();
        }

        public T ComRegistro49(IEnumerable<Registro49> registros49)
        {
            Registros49 = registros49;

            return Build();
        }
        #endregion

        #region Implementação do IRegistro

        /// <summary>
        /// Casts TipoCte to int and writes it in width 1. After the 7-wide municipality code, a
        /// 40-wide blank filler comes before the plate fields. Tipo here is three characters
        /// ("47S"), so the first field starts at the fourth position.
        /// </summary>
        public virtual string ObterLinha()
        {
            return string.Empty + Tipo +    //Tipo fixo "47S"
                Formatos.FormatarNumerico((int)TipoCte, 1, true, ' ') +
                Formatos.FormatarAlfanumerico(ChaveCteReferenciado, 44, true, ' ') +
                Formatos.FormatarNumerico(CodigoIbgeMunicipio, 7, true, ' ') +
                Formatos.FormatarAlfanumerico("", 40, true, ' ') +
                Formatos.FormatarAlfanumerico(Placa, 8, true, ' ') +
                Formatos.FormatarAlfanumerico(UfPlaca, 2, true, ' ') +
                Formatos.FormatarAlfanumerico(CnpjCpfConsignatario, 14, true, ' ') +
                Formatos.FormatarAlfanumerico(CnpjCpfRedespachante, 14, true, ' ') +
                Formatos.FormatarNumerico(IndicadorRedespacho, 1, true, ' ');
        }

        #endregion
    }
}
