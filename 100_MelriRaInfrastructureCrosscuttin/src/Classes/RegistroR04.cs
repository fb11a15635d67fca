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
    /// Registro R04 do Arquivo Mínimo do PAF-ECF.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class RegistroR04 : Registro, IRegistroR04
    {
        /// <summary>
        /// Construtor único.
        /// Utilizado pela estrutura de registros para gerar o registro fiscal.
        /// </summary>
        /// <param name="numeroDeFabricacao">Número de fabricação do equipamento.</param>
        /// <param name="mfAdicional">Identificação da memória fiscal adicional.</param>
        /// <param name="modeloDoEcf">Modelo do ECF.</param>
        /// <param name="numeroDoUsuario">Número do Usuario.</param>
        /// <param name="ccfouCvcouCbp">CF*/CV*/CBP.</param>
        /// <param name="coo">Contador de Ordem de Operações.</param>
        /// <param name="dataDeInicioDaEmissao">DTIniEmis.</param>
        /// <param name="subTotalDoDocumento">SubTotal do documento.</param>
        /// <param name="descontoSobreSubTotal">Valor do desconto sobre subtotal.</param>
        /// <param name="acrescimoSobreSubTotal">Valor do acréscimo sobre subtotal.</param>
        /// <param name="valorTotalLiquido">Valor do total liquido.</param>
        /// <param name="cancelado">Indica se foi cancelado.</param>
        /// <param name="nomeDoAdquirente">Nome do Adquirente.</param>
        /// <param name="cpfcnpjDoAdquirente">CPF/CNPJ do adquirente.</param>
        /// <param name="cancelamentoCupomFiscalAberto">Cancelamento do cupom fiscal aberto, zera os dados do arquivo.</param>
        public RegistroR04(string numeroDeFabricacao, string mfAdicional, string modeloDoEcf,
            int numeroDoUsuario, long ccfouCvcouCbp, int coo, DateTime dataDeInicioDaEmissao, decimal subTotalDoDocumento,
            decimal descontoSobreSubTotal, decimal acrescimoSobreSubTotal, decimal valorTotalLiquido, bool cancelado,
            string nomeDoAdquirente, string cpfcnpjDoAdquirente, bool cancelamentoCupomFiscalAberto)
        {
            NumeroDeFabricacao = numeroDeFabricacao;
            MfAdicional = mfAdicional;
            ModeloDoEcf = modeloDoEcf;
            NumeroDoUsuario = numeroDoUsuario;
            CCFOuCVCOuCBP = ccfouCvcouCbp;
            COO = coo;
            DataDeInicioDaEmissao = dataDeInicioDaEmissao;
            // Cancelling an open receipt zeroes every amount: subtotal, discount, surcharge and
            // net total. The cancellation indicator still comes only from the cancelado argument.
            SubTotalDoDocumento = cancelamentoCupomFiscalAberto ? 0.0m : subTotalDoDocumento;
            DescontoSobreSubTotal = cancelamentoCupomFiscalAberto ? 0.0m : descontoSobreSubTotal;
            // The discount and surcharge type indicators are always set to monetary value. No
            // percentage type is ever produced here.
            IndicadorDoTipoDeDescontoSobreSubtotal = IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal.ValorMonetario;
            AcrescimoSobreSubTotal = cancelamentoCupomFiscalAberto ? 0.0m : acrescimoSobreSubTotal;
            IndicadorDoTipoDeAcrescimoSobreSubtotal = IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal.ValorMonetario;
            ValorTotalLiquido = cancelamentoCupomFiscalAberto ? 0.0m : valorTotalLiquido;
            IndicadorDeCancelamento = cancelado ? IndicadorDeCancelamento.Sim : IndicadorDeCancelamento.Nao;
            // Surcharge cancellation is always written as zero.
            CancelamentoDeAcrescimoNoSubTotal = 0.0m;
            NomeDoAdquirente = nomeDoAdquirente;
            // This reads the property, not the parameter, so it must run after the discount is
            // assigned. Because of that, an open-receipt cancellation (discount forced to 0)
            // always gets "surcharge before discount". Any positive discount means discount is
            // applied first.
            IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal = DescontoSobreSubTotal > 0.0m ? IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal.Desconto : IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal.Acrescimo;
            CPFCNPJDoAdquirente = cpfcnpjDoAdquirente;
        }

        /// <summary>
        /// Tipo de registro.
        /// </summary>
        public override string REG
        {
            get
            {
                return "R04";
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
        /// Número do Usuario.
        /// </summary>
        public int NumeroDoUsuario { get; set; }

        /// <summary>
        /// CF*/CV*/CBP.
        /// </summary>
        public long CCFOuCVCOuCBP { get; set; }

        /// <summary>
        /// Contador de Ordem de Operações.
        /// </summary>
        public int COO { get; set; }

        /// <summary>
        /// DTIniEmis.
        /// </summary>
        public DateTime DataDeInicioDaEmissao { get; set; }

        /// <summary>
        /// SubTotal do documento.
        /// </summary>
        public decimal SubTotalDoDocumento { get; set; }

        /// <summary>
        /// Valor do desconto sobre subtotal.
        /// </summary>
        public decimal DescontoSobreSubTotal { get; set; }

        /// <summary>
        /// Tipo do desconto sobre subtotal.
        /// </summary>
        public IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal IndicadorDoTipoDeDescontoSobreSubtotal { get; set; }

        /// <summary>
        /// Valor do acréscimo sobre subtotal.
        /// </summary>
        public decimal AcrescimoSobreSubTotal { get; set; }

        /// <summary>
        /// Tipo do Acrescimo sobre subtotal.
        /// </summary>
        public IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal IndicadorDoTipoDeAcrescimoSobreSubtotal { get; set; }

        /// <summary>
        /// Valor do total liquido.
        /// </summary>
        public decimal ValorTotalLiquido { get; set; }

        /// <summary>
        /// Indica se o Cupom foi cancelado.
        /// </summary>
        public IndicadorDeCancelamento IndicadorDeCancelamento { get; set; }

        /// <summary>
        /// Valor do cancelamento de acrescimo no subtotal.
        /// </summary>
        public decimal CancelamentoDeAcrescimoNoSubTotal { get; set; }

        /// <summary>
        /// Indicador de ordem de aplicacao de desconto e acrescimo em subtotal.
        /// </summary>
        public IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal { get; set; }

        /// <summary>
        /// Indica o nome do adquirente.
        /// </summary>
        public string NomeDoAdquirente { get; set; }

        /// <summary>
        /// Indica o CPF/CNPJ do adquirente.
        /// </summary>
        public string CPFCNPJDoAdquirente { get; set; }

        /// <summary>
        /// Retornar o Registro Conforme Layout.
        /// </summary>
        /// <returns>Os atributos do objeto formatados de acordo com o layout do PAF-ECF.</returns>
        public override string Layout()
        {
            // Fixed-width R04 line of 3+20+1+20+2+9+9+8+14+13+1+13+1+14+1+13+1+40+14 = 197
            // characters. Field order follows the layout, and each indicator takes one character.
            return REG.FormatarAlfanumericoPafEcf(3)
                + NumeroDeFabricacao.FormatarAlfanumericoPafEcf(20)
                + MfAdicional.FormatarAlfanumericoPafEcf(1)
                + ModeloDoEcf.FormatarAlfanumericoPafEcf(20).Evidenciar(ChaveValida)
                + NumeroDoUsuario.FormatarNumericoPafEcf(2)
                + CCFOuCVCOuCBP.FormatarNumericoPafEcf(9)
                + COO.FormatarNumericoPafEcf(9)
                + DataDeInicioDaEmissao.FormatarData(FormatoData.AaaaMmDd)
                + SubTotalDoDocumento.FormatarNumericoPafEcf(14, 2, false)
                + DescontoSobreSubTotal.FormatarNumericoPafEcf(13, 2, false)
                + IndicadorDoTipoDeDescontoSobreSubtotal.RetornarDescricao().FormatarAlfanumericoPafEcf(1)
                + AcrescimoSobreSubTotal.FormatarNumericoPafEcf(13, 2, false)
                + IndicadorDoTipoDeAcrescimoSobreSubtotal.RetornarDescricao().FormatarAlfanumericoPafEcf(1)
                + ValorTotalLiquido.FormatarNumericoPafEcf(14, 2, false)
                + IndicadorDeCancelamento.RetornarDescricao().FormatarAlfanumericoPafEcf(1)
                + CancelamentoDeAcrescimoNoSubTotal.FormatarNumericoPafEcf(13, 2, false)
                + IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal.RetornarDescricao().FormatarAlfanumericoPafEcf(1)
                + NomeDoAdquirente.FormatarAlfanumericoPafEcf(40)
                + CPFCNPJDoAdquirente.FormatarNumericoPafEcf(14);
        }

        /// <summary>
        /// R04 has no PAF-NFC-e counterpart, so this always returns null.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            return null;
        }
    }
}
