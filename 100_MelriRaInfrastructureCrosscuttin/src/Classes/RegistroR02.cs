namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    using File;
    using Helper;
    using Interfaces;
    using NetFramework.File;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Types;
    using Enum;
    using Enum.ArquivoTipo;

    /// <summary>
    /// Registro R02 do Arquivo Mínimo do PAF-ECF.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class RegistroR02 : Registro, IRegistroR02
    {
        /// <summary>
        /// Tipo de registro.
        /// </summary>
        public override string REG
        {
            get
            {
                return "R02";
            }
        }

        /// <summary>
        /// Tipo de Ocorrencia
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }

        /// <summary>
        /// Número de fabricação do equipamento.
        /// </summary>
        public string NumeroDeFabricacao { get; set; }

        /// <summary>
        /// Identificação da memória fiscal adicional.
        /// </summary>
        public string MfAdicional { get; set; }

        /// <summary>
        /// Modelo do ECF.
        /// </summary>
        public string ModeloDoEcf { get; set; }

        /// <summary>
        /// Número do usuário do ECF.
        /// </summary>
        public string NumeroDoUsuario { get; set; }

        /// <summary>
        /// Contador de Redução Z.
        /// </summary>
        public int CRZ { get; set; }

        /// <summary>
        /// Contador de Ordem de Operações.
        /// </summary>
        public int COO { get; set; }

        /// <summary>
        /// Contador de Reinício de Operações.
        /// </summary>
        public int CRO { get; set; }

        /// <summary>
        /// Data Fiscal do Movimento.
        /// </summary>
        public DateTime DataDoMovimento { get; set; }

        /// <summary>
        /// Data e hora da emissão da primeira via do último documento emitido.
        /// </summary>
        public DateTime DataHoraDeEmissao { get; set; }

        /// <summary>
        /// Venda bruta diária.
        /// </summary>
        public decimal VendaBrutaDiaria { get; set; }

        /// <summary>
        /// Parâmetro do ECF para Incidência de Desconto do ISSQN.
        /// </summary>
        public ParametroDoEcfParaIncidenciaDeDescontoDoISSQN ParametroDoEcfParaIncidenciaDeDescontoDoIssqn { get; set; }

        /// <summary>
        /// Número de Ordem Sequencial de Equipamento.
        /// </summary>
        public int NumeroDeOrdemSequencialDeEquipamento { get; set; }

        /// <summary>
        /// Grande total
        /// </summary>
        public decimal GtFinal { get; set; }

        /// <summary>
        /// COO inicial.
        /// </summary>
        public int NumeroCooInicial { get; set; }

        /// <summary>
        /// COO final.
        /// </summary>
        public int NumeroCooFinal { get; set; }

        /// <summary>
        /// Retornar o Registro Conforme Layout.
        /// </summary>
        /// <returns>Os atributos do objeto formatados de acordo com o layout do PAF-ECF.</returns>
        public override string Layout()
        {
            // Fixed-width R02 line of 3+20+1+20+2+6+9+6+8+8+6+14+1 = 104 characters, with fields
            // in layout order. The user number is a string but is formatted as a numeric field.
            return
                REG.FormatarAlfanumericoPafEcf(3)
                + NumeroDeFabricacao.FormatarAlfanumericoPafEcf(20)
                + MfAdicional.FormatarAlfanumericoPafEcf(1)
                + ModeloDoEcf.FormatarAlfanumericoPafEcf(20).Evidenciar(ChaveValida)
                + NumeroDoUsuario.FormatarNumericoPafEcf(2)
                + CRZ.FormatarNumericoPafEcf(6)
                + COO.FormatarNumericoPafEcf(9)
                + CRO.FormatarNumericoPafEcf(6)
                + DataDoMovimento.FormatarData(FormatoData.AaaaMmDd)
                + DataHoraDeEmissao.FormatarData(FormatoData.AaaaMmDd)
                + DataHoraDeEmissao.FormatarHora(FormatoHora.HHmmss)
                + VendaBrutaDiaria.FormatarNumericoPafEcf(14, 2, false)
                + ParametroDoEcfParaIncidenciaDeDescontoDoIssqn.RetornarDescricao().FormatarAlfanumericoPafEcf(1);
        }

        /// <summary>
        /// Cria a instância.
        /// </summary>
        /// <returns>A instância atual.</returns>
        public static RegistroR02 Criar()
        {
            // Every property starts at its default. String fields remain null until set and are
            // passed to the formatters that way.
            return new RegistroR02();
        }

        /// <summary>
        /// R02 has no PAF-NFC-e counterpart, so this always returns null.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            return null;
        }
    }
}
