/*
 * Records one seal applied to a pump, with its number and application date, and renders it as a
 * fixed-width line. Criar starts a blank instance, and each Com method sets a value and returns a
 * new copy through Build.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Arquivo de fechamento de lacres associados por bomba.
    /// </summary>
    public class Registro84 : IRegistro
    {
        #region Construtores
        private Registro84()
        { }
        private Registro84(string numerolacreassociado, DateTime dataaplicacaolacre)
        {
            this.NumeroLacreAssociado = numerolacreassociado;
            this.DataAplicacaoLacre = dataaplicacaolacre;
        }

        #endregion
        
        #region Propriedades
        public string Tipo { get { return "84"; } }
        public string NumeroLacreAssociado { get; protected set; }
        /// <summary>
        /// An unset date stays at the default DateTime and is still passed to the date formatter in
        /// ObterLinha.
        /// </summary>
        public DateTime DataAplicacaoLacre { get; protected set; }
        #endregion

        #region Métodos
        public static Registro84 Criar()
        {
            return new Registro84();
        }
        protected Registro84 Build()
        {
            return new Registro84(this.NumeroLacreAssociado, this.DataAplicacaoLacre);
        }
        public Registro84 ComNumeroLacreAssociado(string numerolacreassociado)
        {
            this.NumeroLacreAssociado = numerolacreassociado;
            return Build();
        }
        public Registro84 ComDataAplicacaoLacre(DateTime dataaplicacaolacre)
        {
            this.DataAplicacaoLacre = dataaplicacaolacre;
            return Build();
        }
        /// <summary>
        /// The line holds the type, the 30-position seal number, the DDMMAAAA date and 216 blanks.
        /// Counting the date as 8 characters, 2+30+8+216 = 256.
        /// </summary>
        public string ObterLinha()
        {
            var linha = string.Empty;
            linha += this.Tipo;
            linha += Formatos.FormatarAlfanumerico(this.NumeroLacreAssociado, 30);
            linha += Formatos.FormatarDataDDMMAAAA(this.DataAplicacaoLacre);
            linha += Formatos.FormatarAlfanumerico("", 216);
            return linha;
        }

        #endregion

    }
}
