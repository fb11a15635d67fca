/*
 * Holds a product's IPI data: entry and exit CST, rate, framing code and Ex. ChaveIpi builds a
 * comparison key from three of these, so objects with the same exit CST, rate and framing code
 * give the same key.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    public class SaneamentoGradeIpiDto
    {
        #region Campos

        private string cstEntrada = string.Empty;
        private string cstSaida = string.Empty;
        private string codigoEnquadramento = string.Empty;
        private string ex = string.Empty;

        #endregion Campos

        #region Propriedades

        public string CstEntrada
        {
            get { return cstEntrada; }
            set { cstEntrada = value; }
        }

        public string CstSaida
        {
            get { return cstSaida; }
            set { cstSaida = value; }
        }

        public decimal Percentual { get; set; }

        public string CodigoEnquadramento
        {
            get { return codigoEnquadramento; }
            set { codigoEnquadramento = value; }
        }

        public string Ex
        {
            get { return ex; }
            set { ex = value; }
        }

        /// <summary>
        /// Joins CstSaida, Percentual and CodigoEnquadramento with no separator. For example, "50",
        /// 5m and "999" give "505999". Decimals keep their trailing zeros, so 5.00m gives
        /// "505.00999", and the decimal separator follows the current culture. CstEntrada and Ex
        /// are not part of the key.
        /// </summary>
        public string ChaveIpi
        {
            get { return $"{CstSaida}{Percentual}{CodigoEnquadramento}"; }
        }

        #endregion Propriedades
    }
}
