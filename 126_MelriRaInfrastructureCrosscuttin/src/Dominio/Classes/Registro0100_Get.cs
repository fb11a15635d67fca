/*
 * Turns the product record into one text line of the export file. It concatenates every column's
 * formatted value in a fixed order and appends Formatos.Delimitador at the end. Stored and
 * computed members are mixed in that order: the constant code from Tipo comes first, and derived
 * columns such as TipoProduto, TipoMedicamento, ServicoTributado and ProdutoEscrituradoLMC sit
 * between stored ones. The nested Registro0110 to Registro0140 values are not part of the line.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    partial class Registro0100
    {
        /// <summary>
        /// Reads only the current state and changes nothing, so it can be called on any instance in
        /// a Com chain; only the last instance returned holds every value set along that chain.
        /// Strings go through FormatarAlfanumerico with 0, decimals through FormatarNumerico with
        /// 2, SpedTipoItem through FormatarNumerico with 0, and DataCadastro through FormatarData
        /// with the pattern dd/MM/yyyy.
        /// </summary>
        public string ObterLinha()
        {
            // The order of the terms is the column order of the line, so inserting, removing or
            // moving one term shifts every column after it. Members never set reach their
            // formatter as null strings, zero numbers or DateTime.MinValue. The delimiter is
            // appended once, after the last column.
            return
                Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(CodigoProduto, 0) +
                Formatos.FormatarAlfanumerico(DescricaoProduto, 0) +
                Formatos.FormatarAlfanumerico(CodigoNBM, 0) +
                Formatos.FormatarAlfanumerico(CodigoNCM, 0) +
                Formatos.FormatarAlfanumerico(CodigoNCMExterior, 0) +
                Formatos.FormatarAlfanumerico(CodigoBarras, 0) +
                Formatos.FormatarAlfanumerico(CodigoImpostoImportacao, 0) +
                Formatos.FormatarAlfanumerico(CodigoGrupoProdutos, 0) +
                Formatos.FormatarAlfanumerico(UnidadeMedida, 0) +
                Formatos.FormatarAlfanumerico(UnidadeMedidaInventariaDiferenteComercializada, 0) +
                Formatos.FormatarAlfanumerico(TipoProduto, 0) +
                Formatos.FormatarAlfanumerico(TipoArmaFogo, 0) +
                Formatos.FormatarAlfanumerico(DescricaoArmaFogo, 0) +
                Formatos.FormatarAlfanumerico(TipoMedicamento, 0) +
                Formatos.FormatarAlfanumerico(ServicoTributado, 0) +
                Formatos.FormatarAlfanumerico(CodigoChassiVeiculo, 0) +
                Formatos.FormatarNumerico(ValorUnitario, 2) +
                Formatos.FormatarNumerico(QuantidadeInicialEstoque, 2) +
                Formatos.FormatarNumerico(ValorInicialEstoque, 2) +
                Formatos.FormatarAlfanumerico(CodigoSituacaoTributaria, 0) +
                Formatos.FormatarNumerico(AliquotaIcms, 2) +
                Formatos.FormatarNumerico(AliquotaIpi, 2) +
                Formatos.FormatarAlfanumerico(PeriodicidadeIpi, 0) +
                Formatos.FormatarAlfanumerico(Observacao, 0) +
                Formatos.FormatarAlfanumerico(ExportaProdutoDNF, 0) +
                Formatos.FormatarAlfanumerico(ExTIpi, 0) +
                Formatos.FormatarAlfanumerico(DNFCodigoEspecieProduto, 0) +
                Formatos.FormatarAlfanumerico(DNFUnidadeMedidaPadrao, 0) +
                Formatos.FormatarNumerico(DNFFatorCoversao, 2) +
                Formatos.FormatarAlfanumerico(DNFCodigoProduto, 0) +
                Formatos.FormatarNumerico(DNFCapacidadeVolumetrica, 2) +
                Formatos.FormatarAlfanumerico(SeDicCodigoEan, 0) +
                Formatos.FormatarAlfanumerico(SeDicCodigoProdutoRelevante, 0) +
                Formatos.FormatarAlfanumerico(GerarScanc, 0) +
                Formatos.FormatarAlfanumerico(ScancCodigoProduto, 0) +
                Formatos.FormatarAlfanumerico(ScancContemGasolinaA, 0) +
                Formatos.FormatarAlfanumerico(ScancTipoProduto, 0) +
                Formatos.FormatarAlfanumerico(GerarGrf, 0) +
                Formatos.FormatarAlfanumerico(GrfCodigoProduto, 0) +
                Formatos.FormatarAlfanumerico(DiefUnidade, 0) +
                Formatos.FormatarAlfanumerico(DiefTipoProduto, 0) +
                Formatos.FormatarAlfanumerico(Gera88STSintegra, 0) +
                Formatos.FormatarAlfanumerico(CodigoProduto88ST, 0) +
                Formatos.FormatarAlfanumerico(GoInformacaoComplementarIpm, 0) +
                Formatos.FormatarAlfanumerico(GoCodigoProdutoIpm, 0) +
                Formatos.FormatarAlfanumerico(GoProdutoRelacionado, 0) +
                Formatos.FormatarAlfanumerico(AmCestaBasica, 0) +
                Formatos.FormatarAlfanumerico(AmCodigoProdutoDam, 0) +
                Formatos.FormatarAlfanumerico(RsProdutoIncluidoST, 0) +
                Formatos.FormatarAlfanumerico(RsDataInicioST, 0) +
                Formatos.FormatarAlfanumerico(RsProdutoPrecoTabelado, 0) +
                Formatos.FormatarAlfanumerico(RsValorUnitarioST, 0) +
                Formatos.FormatarAlfanumerico(RsMvaST, 0) +
                Formatos.FormatarAlfanumerico(RsGrupoST, 0) +
                Formatos.FormatarAlfanumerico(PrEquipamentoEcf, 0) +
                Formatos.FormatarAlfanumerico(MsPossuiIncentivoFiscal, 0) +
                Formatos.FormatarAlfanumerico(DfProdutoSujeitoRegimeEspecial, 0) +
                Formatos.FormatarAlfanumerico(DfItemPadraoRegimeEspecial, 0) +
                Formatos.FormatarAlfanumerico(PeTipoProduto, 0) +
                Formatos.FormatarAlfanumerico(SpControlaRessarcimentoCat, 0) +
                Formatos.FormatarAlfanumerico(SpDataInicioControleRessarcimentoCat, 0) +
                Formatos.FormatarAlfanumerico(SpValorUnitarioControleCat, 0) +
                Formatos.FormatarAlfanumerico(SpQuantidadeControleCat, 0) +
                Formatos.FormatarAlfanumerico(SpValorFinalControleCat, 0) +
                Formatos.FormatarAlfanumerico(SpedGenero, 0) +
                Formatos.FormatarAlfanumerico(SpedCodigoServico, 0) +
                Formatos.FormatarNumerico(SpedTipoItem, 0) +
                Formatos.FormatarAlfanumerico(SpedClassificacao, 0) +
                Formatos.FormatarAlfanumerico(SpedContaContabilEstoqueEmSeuPoder, 0) +
                Formatos.FormatarAlfanumerico(SpedContaContabilEstoqueEmPoderTerceiros, 0) +
                Formatos.FormatarAlfanumerico(SpedContaContabilEstoqueDeTerceiros, 0) +
                Formatos.FormatarAlfanumerico(SpedTipoReceita, 0) +
                Formatos.FormatarAlfanumerico(SpedEnergiaEletricaGasCanalizado, 0) +
                Formatos.FormatarData(DataCadastro, "dd/MM/yyyy") +
                Formatos.FormatarAlfanumerico(ProdutoEscrituradoLMC, 0) +
                Formatos.FormatarAlfanumerico(CodigoCombustivelTabelaDF, 0) +
                Formatos.FormatarAlfanumerico(CodigoCombustivelTabelaANP, 0) +
                Formatos.FormatarAlfanumerico(ProdutoRelacionadoIncisoArt8, 0) +
                Formatos.FormatarAlfanumerico(PermitirInformarDescricaoComplementarNotas, 0) +
                Formatos.FormatarAlfanumerico(CodigoAtividade, 0) +
                Formatos.FormatarAlfanumerico(DaconTipoProduto, 0) +
                Formatos.FormatarAlfanumerico(DaconCreditoPresumidoAtivAgroindustrial, 0) +
                Formatos.FormatarAlfanumerico(Desconsiderar, 0) +
                Formatos.FormatarAlfanumerico(SpedContaContaContabilEstoqueEmProcesso, 0) +
                Formatos.FormatarAlfanumerico(SpedContaContaContabilEstoqueEmProcessoHistorico, 0) +
                Formatos.FormatarAlfanumerico(SpedContaContaContabilEstoqueAcabado, 0) +
                Formatos.FormatarAlfanumerico(SpedContaContaContabilEstoqueAcabadoHistorico, 0) +
                Formatos.FormatarAlfanumerico(CodigoCEST, 0) +
                Formatos.FormatarAlfanumerico(RegistroExportacao, 0) +
                Formatos.Delimitador;
        }
    }
}
