namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    using MelriRa.Infrastructure.Crosscutting.File;
    using Enum;
    using Helper;
    using Interfaces;
    using NetFramework.File;
    using System;
    using Types;

    /// <summary>
    /// Identificação do ECF Vinculado ao Estoque
    /// </summary>
    public class RegistroE3 : Registro, IRegistroE3
    {
        /// <summary>
        /// Identificação do ECF Vinculado ao Estoque
        /// </summary>
        /// <param name="dataHoraDoEstoque">Data e Hora do Estoque</param>
        /// <param name="numeroDeFabricacao">Número de Fabricação</param>
        /// <param name="mfAdicional">MF Adicional</param>
        /// <param name="marcaDoEcf">Marca do ECF</param>
        /// <param name="modeloDoEcf">Modelo do ECF</param>
        public RegistroE3(DateTime dataHoraDoEstoque, string numeroDeFabricacao, string mfAdicional, string marcaDoEcf, string modeloDoEcf)
        {
            // One value supplies both the date and the time fields of the line.
            this.DataHoraDoEstoque = dataHoraDoEstoque;
            this.NumeroDeFabricacao = numeroDeFabricacao;
            this.MfAdicional = mfAdicional;
            // The ECF type is fixed here and has a public setter. The layout fits it into 7
            // positions, which this value fills exactly.
            this.TipoDeEcf = "ECF-IF";
            this.MarcaDoEcf = marcaDoEcf;
            this.ModeloDoEcf = modeloDoEcf;
        }

        /// <summary>
        /// Tipo
        /// </summary>
        public override String REG
        {
            get { return "E3"; }
        }

        /// <summary>
        /// Tipo de Ocorrência
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            // Unlike the other records here, this one is marked as not alterable.
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Número de Fabricação do ECFcq
        /// </summary>
        public String NumeroDeFabricacao { get; set; }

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
        /// Data e Hora do Estoque Atual
        /// </summary>
        public DateTime DataHoraDoEstoque { get; set; }

        /// <summary>
        /// Monta Layout
        /// </summary>
        /// <returns>Layout Registro</returns>
        public override String Layout()
        {
            // Widths are 2+20+1+7+20+20, followed by the date and then a six-digit time taken from
            // the same DateTime.
            return Types.Formatos.FormatarAlfanumericoPafEcf(REG, 2, false)
                + Types.Formatos.FormatarAlfanumericoPafEcf(NumeroDeFabricacao, 20, false)
                + Types.Formatos.FormatarAlfanumericoPafEcf(MfAdicional, 1, false)
                + Types.Formatos.FormatarAlfanumericoPafEcf(TipoDeEcf, 7, false)
                + Types.Formatos.FormatarAlfanumericoPafEcf(MarcaDoEcf, 20, false)
                + Types.Formatos.Evidenciar(Types.Formatos.FormatarAlfanumericoPafEcf(ModeloDoEcf, 20, false), ChaveValida)
                + Helper.HelperDate.FormatarData(DataHoraDoEstoque, FormatoData.AaaaMmDd)
                + HelperTime.FormatarHora(DataHoraDoEstoque, FormatoHora.HHmmss);
        }

        /// <summary>
        /// Esse Registro Não Possui Esta Referência.
        /// </summary>
        /// <returns>Null - Esse Registro Não Possui Esta Referência</returns>
        public IRegistro ObterRegistroPafNfce()
        {
            // This record has no PAF-NFC-e counterpart, so callers get null here and must handle
            // it.
            return null;
        }
    }
}
