using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    /// <summary>
    /// Record 0002 carries a single field, the IPI classification of the establishment, written as
    /// a two-digit code.
    /// </summary>
    public class Registro0002Default : Registro, IRegistro0002
    {
        #region Propriedades

        public override string REG => "0002";

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        /// <summary>
        /// Código da classificação do estabelecimento industrial e a ele equiparado por força da legislação do IPI:
        /// 00 - Industrial ou equiparado a industrial;
        /// 01 - Atacadista;
        /// 02 - Importador;
        /// 03 - Industrial ou equiparado a industrial que também exerce ou não a atividade de comerciante de mercadorias c/ ou s/ encomenda;
        /// 04 - Industrial que exerce exclusivamente a atividade de comerciante de mercadorias sem encomenda;
        /// 99 - Outros.
        /// </summary>
        public ClassificacaoContribuintesIPISpedFiscal CLAS_ESTAB_IND { get; set; }

        #endregion

        #region Metodos Publicos

        public override string Layout()
        {
            // The enum value is printed with two digits, so a classification of 1 becomes "01" in
            // the line.
            string result = string.Empty +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(string.Format("{0:00}", (int)CLAS_ESTAB_IND), 2) +
                Types.Formatos.Delimitador;

            return result.Trim();
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Always one line, since this record has no children.
        /// </summary>
        public override int Contador => 1;

        #endregion
    }
}
