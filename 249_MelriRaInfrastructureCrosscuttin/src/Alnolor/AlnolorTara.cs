/*
 * Holds one tare entry (code, description and weight) and renders it as a text line through
 * Layout. Both constructors are private, so instances come only from Criar followed by Com calls,
 * and Build then copies the values into a new instance.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Functions;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor
{
    public class AlnolorTara : Registro, IAlnolorTara
    {
        #region Construtores

        private AlnolorTara()
        {

        }

        private AlnolorTara(int codigo, string descricao, decimal pesoTara)
        {
            Codigo = codigo;
            Descricao = descricao;
            PesoTara = pesoTara;
        }

        #endregion

        #region Propriedades

        public int Codigo { get; protected set; }
        public string Descricao { get; protected set; }
        public decimal PesoTara { get; protected set; }
        public override string REG { get => String.Empty; }

        #endregion

        #region Métodos

        public static AlnolorTara Criar()
        {
            return new AlnolorTara();
        }

        public AlnolorTara ComCodigo(int codigo)
        {
            Codigo = codigo;
            return this;
        }

        public AlnolorTara ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public AlnolorTara ComPesoTara(decimal tara)
        {
            PesoTara = tara;
            return this;
        }

        /// <summary>
        /// The instance returned by Criar stays mutable and separate from the copy this returns.
        /// </summary>
        public AlnolorTara Build()
        {
            return new AlnolorTara(Codigo, Descricao, PesoTara);
        }

        /// <summary>
        /// Writes N, then the code formatted at width 4 and passed through HelperString.CopiarTexto
        /// with Sentido.Esquerda and 4, then a literal 0. PesoTara follows through the decimal
        /// formatter with 6 and 3, then six literal zeros, then Descricao through the alphanumeric
        /// formatter with 20. A null set through ComDescricao reaches that formatter unchanged.
        /// </summary>
        public override string Layout()
        {
            return "N" +
                   HelperString.CopiarTexto(Formatos.FormatarNumericoBalanca(Codigo, 4), Sentido.Esquerda, 4) +
                   "0" +
                   Formatos.FormatarNumericoBalanca(PesoTara, 6, 3, true) +
                   "000000" +
                   Formatos.FormatarAlfanumericoBalanca(Descricao, 20);
        }

        #endregion

    }
}
