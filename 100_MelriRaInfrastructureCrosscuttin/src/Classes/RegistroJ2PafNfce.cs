/*
 * Holds the same J2 item fields as RegistroJ2 but can only be created through a fluent chain.
 * Criar returns an empty instance; each Com method stores one value on the current instance and
 * then calls Build, which returns a new instance copying all eighteen fields. Chained Com calls
 * therefore carry the values forward copy by copy until the last object holds them all. Layout
 * writes the same columns as RegistroJ2 without the document-type digit, and DataEmissao here is a
 * plain property with no Erros check.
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
    /// Both constructors are private, so Criar and Build are the only ways to obtain an instance.
    /// </summary>
    public class RegistroJ2PafNfce : Registro, IRegistroJ2, IRegistro
    {
        /// <summary>
        /// Leaves every field at its default: null strings, zero numbers, DateTime.MinValue and the
        /// enum's zero value. Any field not set through a Com method is written by Layout from
        /// these defaults.
        /// </summary>
        private RegistroJ2PafNfce()
        {
        }

        /// <summary>
        /// Called only by Build; it assigns each argument to its property with no validation and no
        /// null checks.
        /// </summary>
        private RegistroJ2PafNfce(string cnpj, DateTime dataemissao, int numeroitem, string codigoprodutoservico, string descricao, decimal quantidade, string unidade, decimal valorunitario, decimal desconto, decimal acrescimo, decimal valorliquido, string totalizadorparcial, int casasdecimaisquantidade, int casasdecimaisvalorunitario, long numeronotafiscal, string serienotafiscal, string chaveacesso, TipoDocumentoRegistroJ tipodocumento)
        {
            CNPJ = cnpj;
            DataEmissao = dataemissao;
            NumeroItem = numeroitem;
            CodigoProdutoServico = codigoprodutoservico;
            Descricao = descricao;
            Quantidade = quantidade;
            Unidade = unidade;
            ValorUnitario = valorunitario;
            Desconto = desconto;
            Acrescimo = acrescimo;
            ValorLiquido = valorliquido;
            TotalizadorParcial = totalizadorparcial;
            CasasDecimaisQuantidade = casasdecimaisquantidade;
            CasasDecimaisValorUnitario = casasdecimaisvalorunitario;
            NumeroNotaFiscal = numeronotafiscal;
            SerieNotaFiscal = serienotafiscal;
            ChaveAcesso = chaveacesso;
            TipoDocumento = tipodocumento;
        }

        public override string REG
        {
            get { return "J2"; }
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public string CNPJ { get; set; }

        /// <summary>
        /// Plain auto-property with no date check, unlike RegistroJ2, so a default date reaches
        /// Layout without adding anything to Erros.
        /// </summary>
        public DateTime DataEmissao { get; set; }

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
        /// Same column order and widths as RegistroJ2.Layout, except that the one-digit
        /// TipoDocumento column is not written before the Evidenciar marker; keep both methods
        /// aligned when changing a width.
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
                   Formatos.Evidenciar("0", ChaveValida);
        }

        /// <summary>
        /// Starting point of the builder chain; the returned instance is empty and is meant to
        /// receive Com calls.
        /// </summary>
        public static RegistroJ2PafNfce Criar()
        {
            return new RegistroJ2PafNfce();
        }

        /// <summary>
        /// Copies the current values into a new instance instead of returning this. The instance
        /// the Com method was called on is also changed, so each step leaves two objects holding
        /// the new value.
        /// </summary>
        protected RegistroJ2PafNfce Build()
        {
            return new RegistroJ2PafNfce(CNPJ,
                                         DataEmissao,
                                         NumeroItem,
                                         CodigoProdutoServico,
                                         Descricao,
                                         Quantidade,
                                         Unidade,
                                         ValorUnitario,
                                         Desconto,
                                         Acrescimo,
                                         ValorLiquido,
                                         TotalizadorParcial,
                                         CasasDecimaisQuantidade,
                                         CasasDecimaisValorUnitario,
                                         NumeroNotaFiscal,
                                         SerieNotaFiscal,
                                         ChaveAcesso,
                                         TipoDocumento);
        }

        /// <summary>
        /// Example: Criar().ComCNPJ(c).ComNumeroItem(1) sets CNPJ on the empty instance and copies
        /// it into a second one. It then sets NumeroItem on that second instance and copies both
        /// values into a third, which is the object the caller receives.
        /// </summary>
        public RegistroJ2PafNfce ComCNPJ(string cnpj)
        {
            CNPJ = cnpj;
            return Build();
        }

        /// <summary>
        /// No validation here; the date is copied as given, including DateTime.MinValue.
        /// </summary>
        public RegistroJ2PafNfce ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;
            return Build();
        }

        public RegistroJ2PafNfce ComNumeroItem(int numeroitem)
        {
            NumeroItem = numeroitem;
            return Build();
        }

        public RegistroJ2PafNfce ComCodigoProdutoServico(string codigoprodutoservico)
        {
            CodigoProdutoServico = codigoprodutoservico;
            return Build();
        }

        public RegistroJ2PafNfce ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        /// <summary>
        /// Layout writes the quantity with width 7 and two decimal places whatever
        /// CasasDecimaisQuantidade holds; that count is written separately as its own column.
        /// </summary>
        public RegistroJ2PafNfce ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public RegistroJ2PafNfce ComUnidade(string unidade)
        {
            Unidade = unidade;
            return Build();
        }

        public RegistroJ2PafNfce ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;
            return Build();
        }

        public RegistroJ2PafNfce ComDesconto(decimal desconto)
        {
            Desconto = desconto;
            return Build();
        }

        public RegistroJ2PafNfce ComAcrescimo(decimal acrescimo)
        {
            Acrescimo = acrescimo;
            return Build();
        }

        public RegistroJ2PafNfce ComValorLiquido(decimal valorliquido)
        {
            ValorLiquido = valorliquido;
            return Build();
        }

        public RegistroJ2PafNfce ComTotalizadorParcial(string totalizadorparcial)
        {
            TotalizadorParcial = totalizadorparcial;
            return Build();
        }

        /// <summary>
        /// Layout writes this into a one-digit column, as it does CasasDecimaisValorUnitario.
        /// </summary>
        public RegistroJ2PafNfce ComCasasDecimaisQuantidade(int casasdecimaisquantidade)
        {
            CasasDecimaisQuantidade = casasdecimaisquantidade;
            return Build();
        }

        public RegistroJ2PafNfce ComCasasDecimaisValorUnitario(int casasdecimaisvalorunitario)
        {
            CasasDecimaisValorUnitario = casasdecimaisvalorunitario;
            return Build();
        }

        /// <summary>
        /// Stored as a long and written by Layout into a ten-digit numeric column.
        /// </summary>
        public RegistroJ2PafNfce ComNumeroNotaFiscal(long numeronotafiscal)
        {
            NumeroNotaFiscal = numeronotafiscal;
            return Build();
        }

        public RegistroJ2PafNfce ComSerieNotaFiscal(string serienotafiscal)
        {
            SerieNotaFiscal = serienotafiscal;
            return Build();
        }

        /// <summary>
        /// Stored as a string but written by Layout through the numeric formatter at width 44.
        /// </summary>
        public RegistroJ2PafNfce ComChaveAcesso(string chaveacesso)
        {
            ChaveAcesso = chaveacesso;
            return Build();
        }

        /// <summary>
        /// The value is carried into each copy, but Layout never writes it; it only matters to code
        /// that reads the property.
        /// </summary>
        public RegistroJ2PafNfce ComTipoDocumento(TipoDocumentoRegistroJ tipodocumento)
        {
            TipoDocumento = tipodocumento;
            return Build();
        }
    }
}
