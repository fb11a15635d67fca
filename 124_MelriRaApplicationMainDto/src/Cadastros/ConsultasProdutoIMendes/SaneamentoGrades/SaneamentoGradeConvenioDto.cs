/*
 * Holds one product's ICMS agreement data: identifiers, descriptions, exemption and
 * tax-substitution flags, and interstate ICMS, base-reduction, effective ICMS and IVA percentages.
 * It has no logic of its own and the same fields as SaneamentoGradeProtocoloDto.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    public class SaneamentoGradeConvenioDto
    {
        #region Propriedades

        public int CodigoInterno { get; set; }

        public string DescricaoSimplificada { get; set; }

        public string DescricaoCompleta { get; set; }

        /// <summary>
        /// Isento, SubstituicaoTributaria and ResponsavelTributacao are raw strings; no value set
        /// or check is applied here.
        /// </summary>
        public string Isento { get; set; }

        public string SubstituicaoTributaria { get; set; }

        public string ResponsavelTributacao { get; set; }

        public decimal PercentualIcmsInterestadual { get; set; }

        public decimal PercentualReducaoBaseCalculoInterestadual { get; set; }

        public decimal PercentualIcmsEfetivo { get; set; }

        public decimal Iva { get; set; }

        #endregion Propriedades
    }
}
