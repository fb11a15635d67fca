/*
 * Models a 0021 record that logs one change to a field: when it changed, which field, and the old
 * and new text. It uses the same pattern as 0020, where Criar gives an empty instance and each Com
 * method sets a value on the current object and returns a copy via Build. ObterLinha writes the
 * fields in a fixed order and ends with the delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Types;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0021 : IRegistro
    {
        #region Properties
        public string Tipo
        {
            get { return "0021"; }
        }
        /// <summary>
        /// Stays at default(DateTime) unless ComDataAlteracao is called. It is written with the
        /// dd/MM/yyyy pattern.
        /// </summary>
        public System.DateTime DataAlteracao { get; protected set; }
        /// <summary>
        /// Written as its underlying integer, so an unset value is emitted as 0.
        /// </summary>
        public CampoAlteracao CampoAlterado { get; protected set; }
        public string ValorAnterior { get; protected set; }
        public string ValorPosterior { get; protected set; }
        #endregion

        #region .ctors
        private Registro0021() { }
        /// <summary>
        /// Parameter order must match the call in Build.
        /// </summary>
        private Registro0021(System.DateTime dataalteracao, CampoAlteracao campoalterado, string valoranterior, string valorposterior)
        {
            this.DataAlteracao = dataalteracao;
            this.CampoAlterado = campoalterado;
            this.ValorAnterior = valoranterior;
            this.ValorPosterior = valorposterior;
        }
        #endregion

        #region Methods
        public static Registro0021 Criar()
        {
            return new Registro0021();
        }
        protected Registro0021 Build()
        {
            return new Registro0021(this.DataAlteracao, this.CampoAlterado, this.ValorAnterior, this.ValorPosterior);
        }
        /// <summary>
        /// Stores the value on this instance without any check, then returns a fresh copy holding
        /// all four current values.
        /// </summary>
        public Registro0021 ComDataAlteracao(System.DateTime dataalteracao)
        {
            this.DataAlteracao = dataalteracao;
            return Build();
        }
        public Registro0021 ComCampoAlterado(CampoAlteracao campoalterado)
        {
            this.CampoAlterado = campoalterado;
            return Build();
        }
        public Registro0021 ComValorAnterior(string valoranterior)
        {
            this.ValorAnterior = valoranterior;
            return Build();
        }
        public Registro0021 ComValorPosterior(string valorposterior)
        {
            this.ValorPosterior = valorposterior;
            return Build();
        }
        /// <summary>
        /// Order: Tipo, date, numeric field code, old value, new value, delimiter. Both value texts
        /// use 0 as the second Formatos argument.
        /// </summary>
        public string ObterLinha()
        {
            return string.Concat(
                Formatos.FormatarAlfanumerico(Tipo, 0),Formatos.FormatarData(DataAlteracao, "dd/MM/yyyy"),
                Formatos.FormatarNumerico((int)CampoAlterado, 0),
                Formatos.FormatarAlfanumerico(ValorAnterior, 0),
                Formatos.FormatarAlfanumerico(ValorPosterior, 0),
                Formatos.Delimitador
            );
        }
        #endregion
    }
}
