/*
 * Represents one J2 line of a PAF-ECF file, an item of a fiscal document, built from eighteen
 * constructor arguments and turned into fixed-width text by Layout. Layout pads each property to
 * its column through Formatos. It reads DataEmissao through the property's checking getter, so a
 * date whose formatted text equals 01/01/0001 is recorded in Erros while the line is produced.
 * ObterRegistroPafNfce converts the record into a RegistroJ2PafNfce, but only when the document
 * type is a consumer electronic invoice; otherwise it gives null.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    /// <summary>
    /// Unlike RegistroJ2PafNfce, this class has a public constructor that takes every field at
    /// once, and its layout writes the document type as a one-digit column just before the final
    /// marker.
    /// </summary>
    public class RegistroJ2 : Registro, IRegistroJ2PafEcf
    {
        /// <summary>
        /// Backing field for DataEmissao, assigned directly by the constructor, so no date check
        /// runs at construction time; the check runs only when the property is read.
        /// </summary>
        private DateTime _dataEmissao;

        public RegistroJ2(DateTime dataEmissao, string cnpj, int numeroItem, string codigoProdutoServico, string descricao, decimal quantidade, string unidade, decimal valorUnitario, decimal desconto, decimal acrescimo, decimal valorLiquido, string totalizadorParcial, int casasDecimaisQuantidade, int casasDecimaisValorUnitario, long numeroNotaFiscal, string serieNotaFiscal, string chaveAcesso, TipoDocumentoRegistroJ tipoDocumento)
        {
            _dataEmissao = dataEmissao;
            CNPJ = cnpj;
            NumeroItem = numeroItem;
            CodigoProdutoServico = codigoProdutoServico;
            Descricao = descricao;
            Quantidade = quantidade;
            Unidade = unidade;
            ValorUnitario = valorUnitario;
            Desconto = desconto;
            Acrescimo = acrescimo;
            ValorLiquido = valorLiquido;
            TotalizadorParcial = totalizadorParcial;
            CasasDecimaisQuantidade = casasDecimaisQuantidade;
            CasasDecimaisValorUnitario = casasDecimaisValorUnitario;
            NumeroNotaFiscal = numeroNotaFiscal;
            SerieNotaFiscal = serieNotaFiscal;
            ChaveAcesso = chaveAcesso;
            TipoDocumento = tipoDocumento;
        }

        /// <summary>
        /// Record type code, which Layout also writes as the first two characters of the line.
        /// </summary>
        public override string REG
        {
            get { return "J2"; }
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public string CNPJ { get; set; }

        public DateTime DataEmissao
        {
            get
            {
                // Each read whose formatted date equals 01/01/0001 adds another message to Erros.
                // Layout and ObterRegistroPafNfce each read the property once, so calling Layout
                // twice adds the message twice; the date itself is still returned unchanged.
                if (_dataEmissao.FormatarData(FormatoData.AaaaMmDd) == "01/01/0001")
                    Erros.Add("Campo Data não foi informado.");

                return _dataEmissao;
            }
            set { _dataEmissao = value; }
        }

        public int NumeroItem { get; set; }

        public string CodigoProdutoServico { get; set; }

        public string Descricao { get; set; }

        public decimal Quantidade { get; set; }

        public string Unidade { get; set; }

        public decimal ValorUnitario { get; set; }

        public decimal Desconto { get; set; }

        public decimal Acrescimo { get; set; }

        public decimal ValorLiquido { get; set; }

        public string TotalizadorParcial { get; set; }

        public int CasasDecimaisQuantidade { get; set; }

        public int CasasDecimaisValorUnitario { get; set; }

        public long NumeroNotaFiscal { get; set; }

        public string SerieNotaFiscal { get; set; }

        public string ChaveAcesso { get; set; }

        public TipoDocumentoRegistroJ TipoDocumento { get; set; }

        /// <summary>
        /// Concatenates the fields in a fixed order, and each width must match the layout, since a
        /// changed width shifts every later column. Numeric calls take a width and decimal places,
        /// for example ValorUnitario at width 8 with 2 decimals. TipoDocumento is cast to its
        /// integer and written as one digit, and the last element comes from Evidenciar with
        /// ChaveValida.
        /// </summary>
        public override string Layout()
        {
            return Formatos.FormatarAlfanumericoPafEcf(REG, 2, false) +
                   Formatos.FormatarNumericoPafEcf(CNPJ, 14) +
                   DataEmissao.FormatarData(FormatoData.AaaaMmDd) +
                   Formatos.FormatarNumericoPafEcf(NumeroItem, 3) +
                   Formatos.FormatarAlfanumericoPafEcf(CodigoProdutoServico, 14, false) +
                   Formatos.FormatarAlfanumericoPafEcf(Descricao, 100, false) +
                   Formatos.FormatarNumericoPafEcf(Quantidade, 7, 2, false) +
                   Formatos.FormatarAlfanumericoPafEcf(Unidade, 3, false) +
                   Formatos.FormatarNumericoPafEcf(ValorUnitario, 8, 2, false) +
                   Formatos.FormatarNumericoPafEcf(Desconto, 8, 2, false) +
                   Formatos.FormatarNumericoPafEcf(Acrescimo, 8, 2, false) +
                   Formatos.FormatarNumericoPafEcf(ValorLiquido, 14, 2, false) +
                   Formatos.FormatarAlfanumericoPafEcf(TotalizadorParcial, 7, false) +
                   Formatos.FormatarNumericoPafEcf(CasasDecimaisQuantidade, 1) +
                   Formatos.FormatarNumericoPafEcf(CasasDecimaisValorUnitario, 1) +
                   Formatos.FormatarNumericoPafEcf(NumeroNotaFiscal, 10) +
                   Formatos.FormatarAlfanumericoPafEcf(SerieNotaFiscal, 3, false) +
                   Formatos.FormatarNumericoPafEcf(ChaveAcesso, 44) +
                   Formatos.FormatarNumericoPafEcf((int)TipoDocumento, 1) +
                   Formatos.Evidenciar("0", ChaveValida);
        }

        /// <summary>
        /// Copies every property into a new RegistroJ2PafNfce through its chained builder. Each Com
        /// call returns a fresh copy, so the last result of the chain holds all eighteen values;
        /// ChaveValida is not among the values passed.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            if (TipoDocumento == TipoDocumentoRegistroJ.NotaFiscalConsumidorEletronica)
                return RegistroJ2PafNfce.Criar()
                    .ComCNPJ(CNPJ)
                    .ComDataEmissao(DataEmissao)
                    .ComNumeroItem(NumeroItem)
                    .ComCodigoProdutoServico(CodigoProdutoServico)
                    .ComDescricao(Descricao)
                    .ComQuantidade(Quantidade)
                    .ComUnidade(Unidade)
                    .ComValorUnitario(ValorUnitario)
                    .ComDesconto(Desconto)
                    .ComAcrescimo(Acrescimo)
                    .ComValorLiquido(ValorLiquido)
                    .ComTotalizadorParcial(TotalizadorParcial)
                    .ComCasasDecimaisQuantidade(CasasDecimaisQuantidade)
                    .ComCasasDecimaisValorUnitario(CasasDecimaisValorUnitario)
                    .ComNumeroNotaFiscal(NumeroNotaFiscal)
                    .ComSerieNotaFiscal(SerieNotaFiscal)
                    .ComChaveAcesso(ChaveAcesso)
                    .ComTipoDocumento(TipoDocumento);

            // Any other TipoDocumento yields null, so callers must check the result before using
            // it.
            return null;
        }
    }
}
