/*
 * Represents a single invoice-payment record, tagged "FCP", with its number, value, discount and a
 * collection of Tcp records. It is built like the sibling records: Criar starts an empty instance,
 * and each Com method stores a value and returns a copy from Build. ObterLinha writes only this
 * record's own fields, with the operation type and document type fixed as constants.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos
{
    public class Fcp : Interfaces.IRegistro
    {
        #region [ Construtores ]

        private Fcp()
        { }

        /// <summary>
        /// Called only by Build; Tcp is stored as the same reference it was given.
        /// </summary>
        private Fcp(
            string numerofatura,
            decimal valorfatura,
            decimal valordesconto,
            IEnumerable<Tcp> tcp)
        {
            this.NumeroFatura = numerofatura;
            this.ValorFatura = valorfatura;
            this.ValorDesconto = valordesconto;
            this.Tcp = tcp;
        }

        #endregion

        #region [ Propriedades ]

        /// <summary>
        /// <para>Identificador do registro</para>
        /// </summary>
        public string Tipo
        {
            get { return "FCP"; }
        }

        /// <summary>
        /// <para>Número da fatura</para>
        /// </summary>
        public string NumeroFatura { get; protected set; }

        /// <summary>
        /// <para>Tipo de operação</para> 
        /// 2 = Pagamento
        /// </summary>
        public string TipoOperacao
        {
            // Fixed value that no builder method can change, so every FCP line carries this
            // operation code.
            get { return "2"; }
        }

        /// <summary>
        /// <para>Tipo de documento fatura</para>
        /// </summary>
        public string TipoDocumentoFatura
        {
            // Also fixed, written with width 6 in ObterLinha.
            get { return "1"; }
        }

        /// <summary>
        /// <para>Valor da fatura</para>
        /// </summary>
        public decimal ValorFatura { get; protected set; }

        /// <summary>
        /// <para>Valor do desconto</para>
        /// </summary>
        public decimal ValorDesconto { get; protected set; }

        /// <summary>
        /// <para>Registro Tcp</para>
        /// </summary>
        public IEnumerable<Tcp> Tcp { get; protected set; }

        #endregion

        #region [ Métodos Públicos ]

        /// <summary>
        /// The order of the terms is the column order. The Tcp entries are not part of this line.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                   Formatos.FormatarAlfanumerico(NumeroFatura, 60) +
                   Formatos.FormatarAlfanumerico(TipoOperacao, 1) +
                   Formatos.FormatarAlfanumerico(TipoDocumentoFatura, 6) +
                   Formatos.FormatarNumerico(ValorFatura, 2) +
                   Formatos.FormatarNumerico(ValorDesconto, 2);
        }

        #endregion

        #region [ Construtor ]

        protected Fcp Build()
        {
            return new Fcp
                            (
                                NumeroFatura,
                                ValorFatura,
                                ValorDesconto,
                                Tcp
                            );
        }

        #endregion

        #region [ Builder]

        public static Fcp Criar()
        {
            return new Fcp();
        }

        /// <summary>
        /// As in the sibling records, the assignment changes this instance before Build returns the
        /// copy.
        /// </summary>
        public Fcp ComNumeroFatura(string numerofatura)
        {
            NumeroFatura = numerofatura;
            return Build();
        }

        public Fcp ComValorFatura(decimal valorfatura)
        {
            ValorFatura = valorfatura;
            return Build();
        }

        public Fcp ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }

        public Fcp ComTcp(IEnumerable<Tcp> tcp)
        {
            Tcp = tcp;
            return Build();
        }

        #endregion
    }
}
