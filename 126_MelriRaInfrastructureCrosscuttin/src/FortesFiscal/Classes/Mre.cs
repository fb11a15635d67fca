/*
 * Builds the MRE record line for a fiscal document identified by establishment, AIDF, series,
 * subseries, number and form, together with its date, a cancellation flag and an observation. The
 * observation text is kept in a private field and left out of the line while the record is marked
 * cancelled. Each ComXxx sets its value on the current instance and returns a copy from Build.
 * ObterLinha writes the fields in a fixed order after the MRE type code.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
    using System;
    using Interfaces;

    public class Mre : IRegistro
    {
        /// <summary>
        /// Holds the raw observation. Build copies it whatever the cancellation flag, so clearing
        /// Cancelado later brings the text back.
        /// </summary>
        private string _observacao;

        #region Builder

        private Mre() { }
        private Mre(
            string estabelecimento,
            string aidf,
            string serie,
            string subserie,
            string numero,
            string formulario,
            DateTime data,
            bool cancelado,
            string observacao)
        {
            Estabelecimento = estabelecimento;
            Aidf = aidf;
            Serie = serie;
            Subserie = subserie;
            Numero = numero;
            Formulario = formulario;
            Data = data;
            Cancelado = cancelado;
            _observacao = observacao;
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "MRE"; } }
        public string Estabelecimento { get; protected set; }
        public string Aidf { get; protected set; }
        public string Serie { get; protected set; }
        public string Subserie { get; protected set; }
        public string Numero { get; protected set; }
        /// <summary>
        /// Unlike the other properties, this setter is public, so Formulario can also be changed
        /// directly instead of through ComFormulario.
        /// </summary>
        public string Formulario { get; set; }
        public DateTime Data { get; protected set; }
        public bool Cancelado { get; protected set; }
        /// <summary>
        /// Empty while Cancelado is true, so ComObservacao and ComCancelado can be called in either
        /// order.
        /// </summary>
        public string Observacao { get { return Cancelado ? string.Empty : _observacao; } }
        #endregion

        public string ObterLinha()
        {
            // Observacao is the only field formatted with size 0, and Cancelado goes through
            // FormatarBoleano rather than a text formatter.
            return (Tipo
                    + Formatos.FormatarAlfanumerico(Estabelecimento, 4)
                    + Formatos.FormatarAlfanumerico(Aidf, 25)
                    + Formatos.FormatarAlfanumerico(Serie, 3)
                    + Formatos.FormatarAlfanumerico(Subserie, 3)
                    + Formatos.FormatarAlfanumerico(Numero, 6)
                    + Formatos.FormatarAlfanumerico(Formulario, 6)
                    + Formatos.FormatarData(Data)
                    + Formatos.FormatarBoleano(Cancelado)
                    + Formatos.FormatarAlfanumerico(Observacao, 0));
        }

        protected Mre Build()
        {
            return new Mre(Estabelecimento,Aidf,Serie,Subserie,Numero,Formulario,Data,Cancelado,_observacao);
        }

        public static Mre Criar()
        {
            return new Mre();
        }

        public Mre ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Mre ComAidf(string aidf)
        {
            Aidf = aidf;
            return Build();
        }

        public Mre ComSerie(string serie)
        {
            Serie = serie;
            return Build();
        }

        public Mre ComSubserie(string subserie)
        {
            Subserie = subserie;
            return Build();
        }

        public Mre ComNumero(string numero)
        {
            Numero = numero;
            return Build();
        }

        public Mre ComFormulario(string formulario)
        {
            Formulario = formulario;
            return Build();
        }

        public Mre ComData(DateTime data)
        {
            Data = data;
            return Build();
        }

        public Mre ComCancelado(bool cancelado)
        {
            Cancelado = cancelado;
            return Build();
        }

        public Mre ComObservacao(string observacao)
        {
            _observacao = observacao;
            return Build();
        }
    }
}
