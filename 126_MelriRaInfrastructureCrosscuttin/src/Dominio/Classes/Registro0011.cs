/*
 * Change record of type 0011 carried in a Registro0010's Registro0011 sequence. It stores a date,
 * which field changed as a CampoAlteracao value, and the values before and after. It is built the
 * same way as Registro0010, each Com method assigning and returning a Build copy. The file walk
 * writes these lines right after their parent's line.
 */
#region

using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Types;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0011 : IRegistro
    {
        #region Propriedades

        public string Tipo => "0011";
        public DateTime DataAlteracao { get; protected set; }
        public CampoAlteracao CampoAlterado { get; protected set; }
        public string ValorAnterior { get; protected set; }
        public string ValorPosterior { get; protected set; }

        #endregion

        #region Construtor

        private Registro0011()
        {
        }

        private Registro0011(
            DateTime dataalteracao,
            CampoAlteracao campoalterado,
            string valoranterior,
            string valorposterior)
        {
            DataAlteracao = dataalteracao;
            CampoAlterado = campoalterado;
            ValorAnterior = valoranterior;
            ValorPosterior = valorposterior;
        }

        #endregion

        #region Metodos Estaticos

        public static Registro0011 Criar() => new();

        #endregion

        #region Metodos

        /// <summary>
        /// Copies the four values into a new instance; the receiver keeps them as well.
        /// </summary>
        protected Registro0011 Build() => new(DataAlteracao, CampoAlterado, ValorAnterior, ValorPosterior);

        public Registro0011 ComDataAlteracao(DateTime dataalteracao)
        {
            DataAlteracao = dataalteracao;
            return Build();
        }

        public Registro0011 ComCampoAlterado(CampoAlteracao campoalterado)
        {
            CampoAlterado = campoalterado;
            return Build();
        }

        public Registro0011 ComValorAnterior(string valoranterior)
        {
            ValorAnterior = valoranterior;
            return Build();
        }

        public Registro0011 ComValorPosterior(string valorposterior)
        {
            ValorPosterior = valorposterior;
            return Build();
        }

        /// <summary>
        /// CampoAlterado is cast to int, so the enum's numeric value is written, not its name. The
        /// two value strings follow in before-then-after order.
        /// </summary>
        public string ObterLinha()
            => Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarData(DataAlteracao, "dd/MM/yyyy") +
                Formatos.FormatarNumerico((int)CampoAlterado, 0) +
                Formatos.FormatarAlfanumerico(ValorAnterior, 0) +
                Formatos.FormatarAlfanumerico(ValorPosterior, 0) +
                Formatos.Delimitador;

        #endregion
    }
}
