/*
 * Models a record tagged "OVF" that holds a code and a decimal value. ObterLinha writes them after
 * the tag, with the code passed to FormatarAlfanumerico with 30 and the value passed to
 * FormatarNumerico with 2. It is built like the other records: Criar, then ComX calls, each
 * returning a new copy from Build.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
    using System;

    public class Ovf : IRegistro
    {
        private Ovf()
        {
        }

        private Ovf(String codigo, Decimal valor)
        {
            Codigo = codigo;
            Valor = valor;
        }

        #region Campos

        public String Tipo { get { return "OVF"; } }
        public String Codigo { get; protected set; }
        public Decimal Valor { get; protected set; }
        #endregion

        #region Metodos
        public String ObterLinha()
        {
            return String.Empty
                       + Tipo
                       + Formatos.FormatarAlfanumerico(Codigo, 30)
                       + Formatos.FormatarNumerico(Valor, 2);
        }

        /// <summary>
        /// Copies both stored values. If either was never set, it stays null or zero.
        /// </summary>
        protected Ovf Build()
        {
            return new Ovf(Codigo, Valor);
        }

        public static Ovf Criar()
        {
            return new Ovf();
        }

        /// <summary>
        /// Sets the code on this instance and hands back a copy that holds it too. A second call
        /// replaces the earlier code.
        /// </summary>
        public Ovf ComCodigo(String codigo)
        {
            Codigo = codigo;
            return Build();
        }

        public Ovf ComValor(Decimal valor)
        {
            Valor = valor;
            return Build();
        }
        #endregion
    }
}
