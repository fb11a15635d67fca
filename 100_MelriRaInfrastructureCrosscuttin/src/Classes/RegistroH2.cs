namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    using Enum;
    using Interfaces;
    using NetFramework.File;
    using System;
    using Types;

    /// <summary>
    /// Destinação do Troco
    /// </summary>
    public class RegistroH2 : Registro, IRegistroH2
    {
        /// <summary>
        /// Tipo
        /// </summary>
        public override String REG
        {
            get { return "H2"; }
        }

        /// <summary>
        /// Tipo de Ocorrência
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// CNPJ da Credenciadora
        /// </summary>
        public String CNPJCredenciadora { get; set; }

        /// <summary>
        /// Número de Fabricação do ECFcq
        /// </summary>
        public String NumeroFabricacaoEcf { get; set; }

        /// <summary>
        /// MF Adicional
        /// </summary>
        public String MfAdicional { get; set; }

        /// <summary>
        /// Tipo de ECF
        /// </summary>
        public String TipoDeEcf { get; set; }

        /// <summary>
        /// Marca do ECF
        /// </summary>
        public String MarcaDoEcf { get; set; }

        /// <summary>
        /// Modelo do ECF
        /// </summary>
        public String ModeloDoEcf { get; set; }

        /// <summary>
        /// COO
        /// </summary>
        public Int32 COO { get; set; }

        /// <summary>
        /// CCF
        /// </summary>
        public Int32 CCF { get; set; }

        /// <summary>
        /// Valor do Troco
        /// </summary>
        public decimal ValorTroco { get; set; }

        /// <summary>
        /// Data do Troco
        /// </summary>
        public DateTime DataDoTroco { get; set; }

        /// <summary>
        /// CPF do Adquirente do Título de Capitalização
        /// </summary>
        public String CPFDoAdquirenteDoTitulo { get; set; }

        /// <summary>
        /// Número do Título de Capitalização Adquirido
        /// </summary>
        public String NumeroDoTituloDeCapitalizacaoAdquirido { get; set; }

        /// <summary>
        /// CNPJ da Entidade Recebedora da Doação
        /// </summary>
        public String CnpjDaEntidadeRecebedoraDaDoacao { get; set; }

        /// <summary>
        /// Monta Layout
        /// </summary>
        /// <returns>Layout Registro</returns>
        public override String Layout()
        {
            // CPF, title number and receiving entity CNPJ are formatted as numeric fields even
            // though they are held as strings. Widths after REG are 14+20+1+7+20+20+9+9+13, then
            // the date and 14+7+14.
            return Types.Formatos.FormatarAlfanumericoPafEcf(REG, 2, false)
                    + Types.Formatos.FormatarNumericoPafEcf(CNPJCredenciadora, 14)
                    + Types.Formatos.FormatarAlfanumericoPafEcf(NumeroFabricacaoEcf, 20, false)
                    + Types.Formatos.FormatarAlfanumericoPafEcf(MfAdicional, 1, false)
                    + Types.Formatos.FormatarAlfanumericoPafEcf(TipoDeEcf, 7, false)
                    + Types.Formatos.FormatarAlfanumericoPafEcf(MarcaDoEcf, 20, false)
                    + Types.Formatos.Evidenciar(Types.Formatos.FormatarAlfanumericoPafEcf(ModeloDoEcf, 20, false), ChaveValida)
                    + Types.Formatos.FormatarNumericoPafEcf(COO, 9)
                    + Types.Formatos.FormatarNumericoPafEcf(CCF, 9)
                    + Types.Formatos.FormatarNumericoPafEcf(ValorTroco, 13, 2, false)
                    + Helper.HelperDate.FormatarData(DataDoTroco, FormatoData.AaaaMmDd)
                    + Types.Formatos.FormatarNumericoPafEcf(CPFDoAdquirenteDoTitulo, 14)
                    + Types.Formatos.FormatarNumericoPafEcf(NumeroDoTituloDeCapitalizacaoAdquirido, 7)
                    + Types.Formatos.FormatarNumericoPafEcf(CnpjDaEntidadeRecebedoraDaDoacao, 14);
        }
    }
}
