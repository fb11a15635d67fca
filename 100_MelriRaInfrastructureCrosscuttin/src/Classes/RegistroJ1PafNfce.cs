/*
 * Builds the J1 record for an NFC-e, created only through a fluent chain. Criar returns an empty
 * instance. Each Com method writes one property on the instance it is called on, then Build copies
 * all thirteen values into a new instance and returns it. The result of the final call holds every
 * value given along the chain, and RegistroJ1.ObterRegistroPafNfce is one caller. Layout writes
 * the same leading fields as RegistroJ1, then the emission type, key, number, series and buyer
 * document, with no cancellation or buyer-name fields.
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
    public class RegistroJ1PafNfce : Registro, IRegistroJ1, IRegistro
    {
        #region Construtores
        /// <summary>
        /// Private, so instances come only from Criar and Build.
        /// </summary>
        private RegistroJ1PafNfce() : base() { }

        /// <summary>
        /// Assigns through the properties without checking or defaulting anything, so a null string
        /// or an unset date passes straight on to Layout.
        /// </summary>
        private RegistroJ1PafNfce(string cnpj, DateTime dataemissao, decimal subtotal, decimal descontosubtotal, IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal indicadortipodescontosubtotal, decimal acrescimosubtotal, IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal indicadortipoacrescimosubtotal, decimal totalliquido, int tipoemissao, string chaveacesso, long numeronotafiscal, string serienotafiscal, string cpfcnpjadquirente)
        {
            this.CNPJ = cnpj;
            this.DataEmissao = dataemissao;
            this.Subtotal = subtotal;
            this.DescontoSubtotal = descontosubtotal;
            this.IndicadorTipoDescontoSubtotal = indicadortipodescontosubtotal;
            this.AcrescimoSubtotal = acrescimosubtotal;
            this.IndicadorTipoAcrescimoSubtotal = indicadortipoacrescimosubtotal;
            this.TotalLiquido = totalliquido;
            this.TipoEmissao = tipoemissao;
            this.ChaveAcesso = chaveacesso;
            this.NumeroNotaFiscal = numeronotafiscal;
            this.SerieNotaFiscal = serienotafiscal;
            this.CPFCNPJAdquirente = cpfcnpjadquirente;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Getter only: this record always reports NFC-e, whatever values are given.
        /// </summary>
        public TipoDocumentoRegistroJ TipoDocumento
        {
            get {  return TipoDocumentoRegistroJ.NotaFiscalConsumidorEletronica; }
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia { get { return ArquivoTipo.TipoDeOcorrencia.Opcional; } }

        public override string REG
        {
            get { return "J1"; }
        }

        public string CNPJ { get; set; }

        /// <summary>
        /// A plain property, unlike RegistroJ1.DataEmissao: an unset date is not reported to Erros.
        /// </summary>
        public DateTime DataEmissao { get; set; }

        public decimal Subtotal {get; set;}

        public decimal DescontoSubtotal { get; set; }

        public IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal IndicadorTipoDescontoSubtotal { get; set; }

        public decimal AcrescimoSubtotal { get; set; }

        public IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal IndicadorTipoAcrescimoSubtotal { get; set; }

        public decimal TotalLiquido { get; set; }

        /// <summary>
        /// Layout writes it as a one-digit numeric field right after TotalLiquido.
        /// </summary>
        public int TipoEmissao { get; set; }

        public string ChaveAcesso { get; set; }

        public long NumeroNotaFiscal { get; set; }

        //Em branco para venda a consumidor presencial
        //Se preenchido deve conter 3 caracteres obrigatoriamente
        public string SerieNotaFiscal { get; set; }

        public string CPFCNPJAdquirente { get; set; }


        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Gerar layout de impressão do registro J1
        /// </summary>
        public override string Layout()
        {
            #region Monta o layout do registro J1
            // The first nine fields and their widths match RegistroJ1.Layout. After them come
            // TipoEmissao in 1 digit, ChaveAcesso 44, NumeroNotaFiscal 10, SerieNotaFiscal 3 as
            // text, CPFCNPJAdquirente 14, and a final "0" passed through Formatos.Evidenciar with
            // ChaveValida. These trailing fields differ in set and order from RegistroJ1, so the
            // two lines match only up to TotalLiquido.
            return Formatos.FormatarAlfanumericoPafEcf(REG, 2)
                                    + Formatos.FormatarNumericoPafEcf(CNPJ, 14)
                                    + DataEmissao.FormatarData(Enum.FormatoData.AaaaMmDd)
                                    + Formatos.FormatarNumericoPafEcf(Subtotal, 14, 2)
                                    + Formatos.FormatarNumericoPafEcf(DescontoSubtotal, 13, 2)
                                    + Formatos.FormatarAlfanumericoPafEcf(IndicadorTipoDescontoSubtotal.RetornarDescricaoPeloValor<Attribute.DescricaoAttribute>(), 1)
                                    + Formatos.FormatarNumericoPafEcf(AcrescimoSubtotal, 13, 2)
                                    + Formatos.FormatarAlfanumericoPafEcf(IndicadorTipoAcrescimoSubtotal.RetornarDescricaoPeloValor<Attribute.DescricaoAttribute>(), 1)
                                    + Formatos.FormatarNumericoPafEcf(TotalLiquido, 14, 2)
                                    + Formatos.FormatarNumericoPafEcf(TipoEmissao, 1)
                                    + Formatos.FormatarNumericoPafEcf(ChaveAcesso, 44)
                                    + Formatos.FormatarNumericoPafEcf(NumeroNotaFiscal, 10)
                                    + Formatos.FormatarAlfanumericoPafEcf(SerieNotaFiscal, 3)
                                    + Formatos.FormatarNumericoPafEcf(CPFCNPJAdquirente, 14)
                                    + Formatos.Evidenciar("0", ChaveValida);
            #endregion
        }
        #endregion

        #region Métodos Protegidos

        /// <summary>
        /// Copies the thirteen properties into a fresh instance through the private constructor.
        /// State inherited from Registro, such as Erros or ChaveValida, is not passed, so the new
        /// instance holds whatever its own construction gives it.
        /// </summary>
        protected RegistroJ1PafNfce Build()
        {
            return new RegistroJ1PafNfce(CNPJ, DataEmissao, Subtotal, DescontoSubtotal, IndicadorTipoDescontoSubtotal, AcrescimoSubtotal, IndicadorTipoAcrescimoSubtotal, TotalLiquido, TipoEmissao, ChaveAcesso, NumeroNotaFiscal, SerieNotaFiscal, CPFCNPJAdquirente);
        }
        #endregion

        #region Métodos Estáticos e de Extensão

        /// <summary>
        /// Entry point of the chain: every property starts at its type default, with null strings,
        /// zero amounts, the 01/01/0001 date and enums at value 0.
        /// </summary>
        public static RegistroJ1PafNfce Criar()
        {
            return new RegistroJ1PafNfce();
        }

        /// <summary>
        /// Changes this instance as well as returning a new one, so a caller holding both
        /// references sees the same CNPJ in each, but later Com calls on the returned object do not
        /// reach the earlier one.
        /// </summary>
        public RegistroJ1PafNfce ComCNPJ(string cnpj)
        {
            CNPJ = cnpj;
            return Build();
        }

        public RegistroJ1PafNfce ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;
            return Build();
        }

        public RegistroJ1PafNfce ComSubtotal(decimal subtotal)
        {
            Subtotal = subtotal;
            return Build();
        }

        public RegistroJ1PafNfce ComDescontoSubtotal(decimal descontosubtotal)
        {
            DescontoSubtotal = descontosubtotal;
            return Build();
        }

        public RegistroJ1PafNfce ComIndicadorTipoDescontoSubtotal(IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal indicadortipodescontosubtotal)
        {
            IndicadorTipoDescontoSubtotal = indicadortipodescontosubtotal;
            return Build();
        }

        public RegistroJ1PafNfce ComAcrescimoSubtotal(decimal acrescimosubtotal)
        {
            AcrescimoSubtotal = acrescimosubtotal;
            return Build();
        }

        public RegistroJ1PafNfce ComIndicadorTipoAcrescimoSubtotal(IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal indicadortipoacrescimosubtotal)
        {
            IndicadorTipoAcrescimoSubtotal = indicadortipoacrescimosubtotal;
            return Build();
        }

        public RegistroJ1PafNfce ComTotalLiquido(decimal totalliquido)
        {
            TotalLiquido = totalliquido;
            return Build();
        }

        public RegistroJ1PafNfce ComTipoEmissao(int tipoemissao)
        {
            TipoEmissao = tipoemissao;
            return Build();
        }

        public RegistroJ1PafNfce ComChaveAcesso(string chaveacesso)
        {
            ChaveAcesso = chaveacesso;
            return Build();
        }

        /// <summary>
        /// Stored as a long and written by Layout as a 10-digit numeric field.
        /// </summary>
        public RegistroJ1PafNfce ComNumeroNotaFiscal(long numeronotafiscal)
        {
            NumeroNotaFiscal = numeronotafiscal;
            return Build();
        }

        //Em branco para venda a consumidor presencial
        //Se preenchido deve conter 3 caracteres obrigatoriamente
        public RegistroJ1PafNfce ComSerieNotaFiscal(string serienotafiscal)
        {
            // No length check is made here; the value is fitted to 3 positions only when Layout
            // formats it.
            SerieNotaFiscal = serienotafiscal;
            return Build();
        }

        /// <summary>
        /// The last step of the chain used by RegistroJ1, so its result is the instance that holds
        /// all the values.
        /// </summary>
        public RegistroJ1PafNfce ComCPFCNPJAdquirente(string cpfcnpjadquirente)
        {
            CPFCNPJAdquirente = cpfcnpjadquirente;
            return Build();
        }

        #endregion
    }

}
