/*
 * Represents the record holding a co-participant's credit and debit totals and turns it into one
 * fixed-width text line. An instance starts blank from Criar. Each Com method stores its value on
 * the receiver and then returns a new copy built from all current values. ObterLinha concatenates
 * the type code, the two totals and a blank filler.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Este registro tem a finalidade de exportar os totais das operações de crédito e de débito do contribuinte co-participante.
    /// </summary>
    public class Registro78 : IRegistro
    {
        #region Construtores
        private Registro78()
        { }
        /// <summary>
        /// Build calls this to copy the totals and the Registro79 reference into a new object, so
        /// the Registro79 instance is shared by both objects, not duplicated.
        /// </summary>
        private Registro78(decimal totaloperacoescredito, decimal totaloperacoesdebito, Registro79 registro79)
        {
            this.TotalOperacoesCredito = totaloperacoescredito;
            this.TotalOperacoesDebito = totaloperacoesdebito;
            this.Registro79 = registro79;
        }

        #endregion

        #region Propriedades
        public string Tipo { get { return "78"; } }
        public decimal TotalOperacoesCredito { get; protected set; }
        public decimal TotalOperacoesDebito { get; protected set; }
        public Registro79 Registro79 { get; protected set; }
        #endregion

        #region Métodos
        public static Registro78 Criar()
        {
            return new Registro78();
        }
        protected Registro78 Build()
        {
            return new Registro78(this.TotalOperacoesCredito, this.TotalOperacoesDebito, this.Registro79);
        }
        public Registro78 ComTotalOperacoesCredito(decimal totaloperacoescredito)
        {
            this.TotalOperacoesCredito = totaloperacoescredito;
            return Build();
        }
        public Registro78 ComTotalOperacoesDebito(decimal totaloperacoesdebito)
        {
            this.TotalOperacoesDebito = totaloperacoesdebito;
            return Build();
        }
        public Registro78 ComRegistro79(Registro79 registro79)
        {
            // When HelperObject.IsNull reports the argument as null, the Registro79 stored earlier
            // is kept rather than cleared, and a copy is still returned.
            if (HelperObject.IsNull(registro79))
            {
                return Build();
            }
            this.Registro79 = registro79;
            return Build();
        }
        public string ObterLinha()
        {
            // Only the type code and the two totals reach the line; Registro79 is not written
            // here. The width arguments 15, 15 and 224, with the 2-character type, add up to 256.
            var linha = string.Empty;
            linha += this.Tipo;
            linha += Formatos.FormatarNumerico(this.TotalOperacoesCredito, 2, 15);
            linha += Formatos.FormatarNumerico(this.TotalOperacoesDebito, 2, 15);
            linha += Formatos.FormatarAlfanumerico("", 224);
            return linha;
        }

        #endregion

    }
}
