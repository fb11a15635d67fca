namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

    /// <summary>
    /// <para>Registro C390: ITENS DO DOCUMENTO (ICMS) (CF-ESAT).</para>
    /// <para>Capítulo do Manual: 2.5.2.</para>
    /// </summary>
    public class RegistroC390Default : Registro, IRegistroC390
    {
        /// <summary>
        /// Valor da operação inválido.
        /// </summary>
        private decimal _vlOpr;

        /// <summary>
        /// Ocorrência do campo
        /// </summary>
        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            // C390 has no child records, so it has no Contador override and counts only through
            // the base class.
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Identificação (REG)
        /// </summary>
        public override string REG
        {
            get { return "C390"; }
        }

        /// <summary>
        /// CST_ICMS: Código da Situação Tributária referente ao ICMS, conforme a Tabela indicada no item 4.3.1.
        /// </summary>
        /// @return Valor do CST_ICMS
        public virtual int CST_ICMS { get; set; }

        /// <summary>
        /// CFOP: Código fiscal de operação e prestação.
        /// </summary>
        /// @return Valor do CFOP
        public virtual int CFOP { get; set; }

        /// <summary>
        /// ALIQ_ICMS: Alíquota do ICMS.
        /// </summary>
        /// @return Valor do ALIQ_ICMS
        public virtual decimal? ALIQ_ICMS { get; set; }

        /// <summary>
        /// <para>VL_OPR: Valor da operação na combinação do CFOP com a alíquota do ICMS.</para>
        /// <para>O valor informado deverá ser o somatório dos valores das operações de saídas (mercadorias ou serviços),
        ///     inclusive acessórias, referentes ao item.</para>
        /// </summary>
        /// @return Valor do VL_OPR
        public virtual decimal VL_OPR
        {
            get
            {
                // This is the only validated field in C390. The base, the ICMS value and the
                // reduction are nullable here and are never checked, unlike the same fields in
                // C320.
                if (_vlOpr < 0)
                {
                    this.Erros.Add("Campo Valor da operação inválido.");
                }

                return _vlOpr;
            }

            set
            {
                _vlOpr = value;
            }
        }

        /// <summary>
        /// <para>VL_BC_ICMS: Valor da base de cálculo do ICMS na combinação do CFOP com a alíquota do ICMS.</para>
        /// <para>Não deve ser preenchido se o CST_ICMS não permitir destaque do imposto.</para>
        /// </summary>
        /// @return Valor do VL_BC_ICMS
        public virtual decimal? VL_BC_ICMS { get; set; }

        /// <summary>
        /// <para>
        /// VL_ICMS: Valor do ICMS na combinação do CFOP com a alíquota do ICMS.
        /// Observação: calcular este campo aplicando o percentual de alíquota sobre o valor da base de cálculo.
        /// </para>
        /// </summary>
        /// @return Valor do VL_ICMS
        public virtual decimal? VL_ICMS { get; set; }

        /// <summary>
        /// <para>
        /// VL_RED_BC: Valor da redução de base de cálculo na combinação do CFOP com a alíquota do ICMS.
        /// Preencher se o CST_ICMS corresponder a redução de base de cálculo.
        /// </para>
        /// </summary>
        /// @return Valor do VL_RED_BC
        public virtual decimal? VL_RED_BC { get; set; }

        /// <summary>
        /// <para>
        /// COD_OBS: Código da observação do lançamento fiscal (campo 02 do Registro 0460).
        /// </para>
        /// </summary>
        /// @return Valor do COD_OBS
        public virtual string COD_OBS { get; set; }

        /// <summary>
        /// Retorna o layout do registro
        /// </summary>
        /// @return Retorna o layout do registro
        public override string Layout()
        {
            // The layout is the same as C320, field for field. The CST_ICMS width and '0' fill,
            // the ALIQ_ICMS width of 6 and the field order must stay in step with C320 if either
            // one changes.
            return (string.Empty +
                    Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) +
                    Formatos.FormatarAlfanumericoSpedFiscal(CST_ICMS, 3, Direcao.Esquerda, '0') +
                    Formatos.FormatarAlfanumericoSpedFiscal(CFOP, 4) +
                    Formatos.FormatarNumericoSpedFiscal(ALIQ_ICMS, 6) +
                    Formatos.FormatarNumericoSpedFiscal(VL_OPR) +
                    Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS) +
                    Formatos.FormatarNumericoSpedFiscal(VL_ICMS) +
                    Formatos.FormatarNumericoSpedFiscal(VL_RED_BC) +
                    Formatos.FormatarAlfanumericoSpedFiscal(COD_OBS, 6) +
                    Formatos.Delimitador).Trim();
        }
    }
}
