namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    /// <summary>
    /// Carries the interstate protocol tax data from the lookup service; mirrors the agreement
    /// carrier field for field.
    /// </summary>
    public class SaneamentoGradeProtocoloDto
    {
        #region Propriedades

        public int CodigoInterno { get; set; }

        public string DescricaoSimplificada { get; set; }

        public string DescricaoCompleta { get; set; }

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
