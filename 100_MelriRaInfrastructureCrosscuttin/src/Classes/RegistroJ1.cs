/*
 * Builds the J1 record for a sale document. The constructor fills the values, fixes both
 * adjustment indicators to monetary value, zeroes the cancelled surcharge and picks the
 * application order from the discount. Layout turns the values into one fixed-order line. For an
 * NFC-e, ObterRegistroPafNfce copies the shared values into a RegistroJ1PafNfce through that
 * class's fluent chain; for other documents it returns null. Reading DataEmissao while it is unset
 * records an error in Erros, and both Layout and the conversion read it.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Formatos = MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types.Formatos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroJ1 : Registro, IRegistroJ1PafEcf
    {
        #region Construtores

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="dataEmissao">Data de emissão do documento</param>
        /// <param name="subtotal">Subtotal do documento</param>
        /// <param name="descontoSubtotal">Desconto de subtotal aplicado ao documento</param>
        /// <param name="acrescimoSubtotal">Acréscimo de subtotal aplicado ao documento</param>
        /// <param name="totalLiquido">Total líquido do documento</param>
        /// <param name="indicadorCancelamento">Indica se a loja cancelou/não cancelou o documento</param>
        /// <param name="nomeAdquirente">Nome do adquirente</param>
        /// <param name="cpfcnpjAdquirente">CNPJ ou CPF do adquirente</param>
        /// <param name="numeroNotaFiscal">Número do documento para nota fiscal</param>
        /// <param name="serieNotaFiscal">Série do documento para nota fiscal</param>
        /// <param name="chaveAcesso">CHave de acesso do documento para nota fiscal</param>
        /// <param name="tipoDocumento">Tipo de documento</param>
        /// <param name="tipoEmissao">Tipo de emissão</param>
        public RegistroJ1(DateTime dataEmissao, string cnpj, decimal subtotal, decimal descontoSubtotal, decimal acrescimoSubtotal, decimal totalLiquido, IndicadorDeCancelamento indicadorCancelamento, string nomeAdquirente, string cpfcnpjAdquirente, long numeroNotaFiscal, string serieNotaFiscal, string chaveAcesso, TipoDocumentoRegistroJ tipoDocumento, int tipoEmissao)
        {
            // Written to the backing field, so the missing-date check in the DataEmissao getter
            // does not run at construction.
            _dataEmissao = dataEmissao;
            CNPJ = cnpj;
            Subtotal = subtotal;
            DescontoSubtotal = descontoSubtotal;
            // Both indicator types are fixed to monetary value whatever amounts are given; only
            // the setters can change them afterwards.
            IndicadorTipoDescontoSubtotal = IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal.ValorMonetario;
            AcrescimoSubtotal = acrescimoSubtotal;
            IndicadorTipoAcrescimoSubtotal = IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal.ValorMonetario;
            TotalLiquido = totalLiquido;
            IndicadorCancelamento = indicadorCancelamento;
            // The cancelled surcharge always starts at zero; no constructor argument feeds it.
            CancelamentoAcrescimoSubtotal = 0;
            // The order is chosen from the discount alone: a DescontoSubtotal of 2.50 gives
            // Desconto, while 0 or a negative discount gives Acrescimo, even when
            // AcrescimoSubtotal is also 0. The line reads the property assigned above, so it must
            // stay after that assignment.
            IndicadorOrdemAplicacaoDescontoAcrescimoSubtotal = (DescontoSubtotal > 0 ? IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal.Desconto : IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal.Acrescimo);
            NomeAdquirente = nomeAdquirente;
            CPFCNPJAdquirente = cpfcnpjAdquirente;
            NumeroNotaFiscal = numeroNotaFiscal;
            SerieNotaFiscal = serieNotaFiscal;
            ChaveAcesso = chaveAcesso;
            TipoDocumento = tipoDocumento;
            TipoEmissao = tipoEmissao;
        }

        #endregion

        #region Propriedades

        public override string REG
        {
            get { return "J1"; }
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia { get { return ArquivoTipo.TipoDeOcorrencia.Opcional; } }

        public string CNPJ { get; set; }

        /// <summary>
        /// Backing field for DataEmissao; a DateTime left unset holds its default, 01/01/0001,
        /// which the getter treats as missing.
        /// </summary>
        private DateTime _dataEmissao;
        public DateTime DataEmissao
        {
            get
            {
                // Each read of an unset date appends another message to Erros and still returns
                // the default date, so Layout and ObterRegistroPafNfce each add one entry when
                // they are called.
                if (_dataEmissao.FormatarData(Enum.FormatoData.DiaMesAno).Equals("01/01/0001"))
                {
                    Erros.Add("Campo Data não foi informado.");
                }
                return this._dataEmissao;
            }
            set
            {
                this._dataEmissao = value;
            }
        }

        public decimal Subtotal {get; set;}

        public decimal DescontoSubtotal { get; set; }

        public IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal IndicadorTipoDescontoSubtotal { get; set; }

        public decimal AcrescimoSubtotal { get; set; }

        public IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal IndicadorTipoAcrescimoSubtotal { get; set; }

        public decimal TotalLiquido { get; set; }

        public IndicadorDeCancelamento IndicadorCancelamento { get; set; }

        public decimal CancelamentoAcrescimoSubtotal { get; set; }

        public IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal IndicadorOrdemAplicacaoDescontoAcrescimoSubtotal { get; set; }

        public string NomeAdquirente { get; set; }

        public string CPFCNPJAdquirente { get; set; }

        public long NumeroNotaFiscal { get; set; }

        public string SerieNotaFiscal { get; set; }

        public string ChaveAcesso { get; set; }

        public TipoDocumentoRegistroJ TipoDocumento { get; set; }

        /// <summary>
        /// Used only when building the NFC-e record; the Layout of this record does not write it.
        /// </summary>
        public int TipoEmissao { get; set; }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Gerar layout de impressão do registro J1
        /// </summary>
        public override string Layout()
        {
            #region Monta o layout do registro J1
            // Fields go out in a fixed order: REG, issuer CNPJ, issue date in year-month-day
            // order, money values with 2 decimals at widths 14 or 13, each indicator reduced to
            // the text of its DescricaoAttribute in one position, buyer name 40, buyer CPF/CNPJ
            // 14, invoice number 10, series 3, access key 44, the numeric value of TipoDocumento
            // in one digit, and a final "0" passed through Formatos.Evidenciar with ChaveValida.
            return Formatos.FormatarAlfanumericoPafEcf(REG, 2)
                                    + Formatos.FormatarNumericoPafEcf(CNPJ, 14)
                                    + DataEmissao.FormatarData(Enum.FormatoData.AaaaMmDd)
                                    + Formatos.FormatarNumericoPafEcf(Subtotal, 14, 2)
                                    + Formatos.FormatarNumericoPafEcf(DescontoSubtotal, 13, 2)
                                    + Formatos.FormatarAlfanumericoPafEcf(IndicadorTipoDescontoSubtotal.RetornarDescricaoPeloValor<Attribute.DescricaoAttribute>(), 1)
                                    + Formatos.FormatarNumericoPafEcf(AcrescimoSubtotal, 13, 2)
                                    + Formatos.FormatarAlfanumericoPafEcf(IndicadorTipoAcrescimoSubtotal.RetornarDescricaoPeloValor<Attribute.DescricaoAttribute>(), 1)
                                    + Formatos.FormatarNumericoPafEcf(TotalLiquido, 14, 2)
                                    + Formatos.FormatarAlfanumericoPafEcf(IndicadorCancelamento.RetornarDescricaoPeloValor<Attribute.DescricaoAttribute>(), 1)
                                    + Formatos.FormatarNumericoPafEcf(CancelamentoAcrescimoSubtotal, 13, 2)
                                    + Formatos.FormatarAlfanumericoPafEcf(IndicadorOrdemAplicacaoDescontoAcrescimoSubtotal.RetornarDescricaoPeloValor<Attribute.DescricaoAttribute>(), 1)
                                    + Formatos.FormatarAlfanumericoPafEcf(NomeAdquirente, 40)
                                    + Formatos.FormatarNumericoPafEcf(CPFCNPJAdquirente, 14)
                                    + Formatos.FormatarNumericoPafEcf(NumeroNotaFiscal, 10)
                                    + Formatos.FormatarAlfanumericoPafEcf(SerieNotaFiscal, 3)
                                    + Formatos.FormatarNumericoPafEcf(ChaveAcesso, 44)
                                    + Formatos.FormatarNumericoPafEcf((int)TipoDocumento, 1)
                                    + Formatos.Evidenciar("0", ChaveValida);
            #endregion
        }

        /// <summary>
        /// Returns null unless TipoDocumento is NotaFiscalConsumidorEletronica, so callers must
        /// check the result before using it.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            if(TipoDocumento != TipoDocumentoRegistroJ.NotaFiscalConsumidorEletronica)
            {
                return null;
            }

            // Each Com call returns a new RegistroJ1PafNfce holding the values set so far, so the
            // result of the last call carries all thirteen values. NomeAdquirente,
            // IndicadorCancelamento, CancelamentoAcrescimoSubtotal and the order indicator are not
            // carried because the NFC-e record has no such fields, and reading DataEmissao here
            // runs its missing-date check.
            return RegistroJ1PafNfce.Criar()
                .ComCNPJ(CNPJ)
                .ComDataEmissao(DataEmissao)
                .ComSubtotal(Subtotal)
                .ComDescontoSubtotal(DescontoSubtotal)
                .ComIndicadorTipoDescontoSubtotal(IndicadorTipoDescontoSubtotal)
                .ComAcrescimoSubtotal(AcrescimoSubtotal)
                .ComIndicadorTipoAcrescimoSubtotal(IndicadorTipoAcrescimoSubtotal)
                .ComTotalLiquido(TotalLiquido)
                .ComTipoEmissao(TipoEmissao)
                .ComChaveAcesso(ChaveAcesso)
                .ComNumeroNotaFiscal(NumeroNotaFiscal)
                .ComSerieNotaFiscal(SerieNotaFiscal)
                .ComCPFCNPJAdquirente(CPFCNPJAdquirente);
        }
        #endregion
    }
}
