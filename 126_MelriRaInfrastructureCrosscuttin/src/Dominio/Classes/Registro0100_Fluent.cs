/*
 * Fluent construction for the product record. Criar returns an instance whose Registro0135 is an
 * empty list and whose other values are defaults. Each Com method assigns its one argument to the
 * receiver and returns Build(), a new instance carrying all current values. A chain like
 * Criar().ComCodigoProduto("A").ComDescricaoProduto("B") therefore creates three objects: each
 * step changes the object it was called on, the last object holds both values, and the first holds
 * only the product code. No method validates, trims or rejects input, and calling the same Com
 * method again simply overwrites the earlier value.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento;
    using System;
    using System.Collections.Generic;

    partial class Registro0100
    {
        /// <summary>
        /// Starting point of every chain. Both constructors are private, so code outside the class
        /// obtains instances only through this method and the Com methods.
        /// </summary>
        public static Registro0100 Criar()
        {
            return new Registro0100();
        }

        /// <summary>
        /// Sets the value on this instance before copying it, so the receiver keeps the new code as
        /// well. The returned object is separate, and later calls on it leave the receiver
        /// unchanged.
        /// </summary>
        public Registro0100 ComCodigoProduto(string codigoproduto)
        {
            CodigoProduto = codigoproduto;
            return Build();
        }

        /// <summary>
        /// No length or content check is made here; the text first meets any formatting when
        /// FormatarAlfanumerico runs in ObterLinha.
        /// </summary>
        public Registro0100 ComDescricaoProduto(string descricaoproduto)
        {
            DescricaoProduto = descricaoproduto;
            return Build();
        }

        public Registro0100 ComCodigoNBM(string codigonbm)
        {
            CodigoNBM = codigonbm;
            return Build();
        }

        /// <summary>
        /// The NBM, NCM and foreign NCM codes are independent strings; setting one does not fill
        /// the others.
        /// </summary>
        public Registro0100 ComCodigoNCM(string codigoncm)
        {
            CodigoNCM = codigoncm;
            return Build();
        }

        public Registro0100 ComCodigoNCMExterior(string codigoncmexterior)
        {
            CodigoNCMExterior = codigoncmexterior;
            return Build();
        }

        /// <summary>
        /// Kept as text, so leading zeros in a barcode are preserved exactly as passed.
        /// </summary>
        public Registro0100 ComCodigoBarras(string codigobarras)
        {
            CodigoBarras = codigobarras;
            return Build();
        }

        public Registro0100 ComCodigoImpostoImportacao(string codigoimpostoimportacao)
        {
            CodigoImpostoImportacao = codigoimpostoimportacao;
            return Build();
        }

        public Registro0100 ComCodigoGrupoProdutos(string codigogrupoprodutos)
        {
            CodigoGrupoProdutos = codigogrupoprodutos;
            return Build();
        }

        /// <summary>
        /// Only the commercial unit can be set here; the inventory-unit-differs column stays N
        /// whatever value is passed.
        /// </summary>
        public Registro0100 ComUnidadeMedida(string unidademedida)
        {
            UnidadeMedida = unidademedida;
            return Build();
        }
        /// <summary>
        /// The only setter that changes several output columns. Its value drives TipoProduto (M or
        /// O), ServicoTributado (S or N), ProdutoEscrituradoLMC (S or N), and whether
        /// TipoMedicamento is written at all. Example: Combustivel yields O, N, S and an empty
        /// medicine code; Medicamento yields M, N, N and a digit from the medicine type.
        /// </summary>
        public Registro0100 ComTipoProduto(TipoProdutoServico tipoproduto)
        {
            _tipoProdutoServico = tipoproduto;
            return Build();
        }
        /// <summary>
        /// Has no visible effect on the line unless the product type is Medicamento. Calling it
        /// before or after ComTipoProduto gives the same result, because TipoMedicamento is
        /// computed only when it is read.
        /// </summary>
        public Registro0100 ComTipoMedicamento(TipoMedicamento tipomedicamento)
        {
            _tipoMedicamento = tipomedicamento;
            return Build();
        }

        /// <summary>
        /// Stored unrounded; the two-place formatting happens only when ObterLinha runs.
        /// </summary>
        public Registro0100 ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;
            return Build();
        }

        public Registro0100 ComQuantidadeInicialEstoque(decimal quantidadeinicialestoque)
        {
            QuantidadeInicialEstoque = quantidadeinicialestoque;
            return Build();
        }

        /// <summary>
        /// Set independently of ComQuantidadeInicialEstoque and ComValorUnitario; no relation
        /// between the three values is computed or checked here.
        /// </summary>
        public Registro0100 ComValorInicialEstoque(decimal valorinicialestoque)
        {
            ValorInicialEstoque = valorinicialestoque;
            return Build();
        }

        public Registro0100 ComCodigoSituacaoTributaria(string codigosituacaotributaria)
        {
            CodigoSituacaoTributaria = codigosituacaotributaria;
            return Build();
        }

        /// <summary>
        /// The rate is kept as the number passed, whatever scale the caller uses. For example, 18
        /// and 0.18 are both stored and later formatted as given.
        /// </summary>
        public Registro0100 ComAliquotaIcms(decimal aliquotaicms)
        {
            AliquotaIcms = aliquotaicms;
            return Build();
        }

        public Registro0100 ComAliquotaIpi(decimal aliquotaipi)
        {
            AliquotaIpi = aliquotaipi;
            return Build();
        }

        /// <summary>
        /// PeriodicidadeIpi is a free string, unlike the decimal rates just before it.
        /// </summary>
        public Registro0100 ComPeriodicidadeIpi(string periodicidadeipi)
        {
            PeriodicidadeIpi = periodicidadeipi;
            return Build();
        }

        public Registro0100 ComObservacao(string observacao)
        {
            Observacao = observacao;
            return Build();
        }

        public Registro0100 ComExportaProdutoDNF(string exportaprodutodnf)
        {
            ExportaProdutoDNF = exportaprodutodnf;
            return Build();
        }

        public Registro0100 ComExTIpi(string extipi)
        {
            ExTIpi = extipi;
            return Build();
        }

        public Registro0100 ComDNFCodigoEspecieProduto(string dnfcodigoespecieproduto)
        {
            DNFCodigoEspecieProduto = dnfcodigoespecieproduto;
            return Build();
        }

        public Registro0100 ComDNFUnidadeMedidaPadrao(string dnfunidademedidapadrao)
        {
            DNFUnidadeMedidaPadrao = dnfunidademedidapadrao;
            return Build();
        }

        /// <summary>
        /// A decimal, so unlike most DNF members it is written through FormatarNumerico with 2
        /// rather than FormatarAlfanumerico.
        /// </summary>
        public Registro0100 ComDNFFatorCoversao(decimal dnffatorcoversao)
        {
            DNFFatorCoversao = dnffatorcoversao;
            return Build();
        }

        public Registro0100 ComDNFCodigoProduto(string dnfcodigoproduto)
        {
            DNFCodigoProduto = dnfcodigoproduto;
            return Build();
        }

        /// <summary>
        /// Also a decimal and written with FormatarNumerico with 2; the neighbouring DNF codes are
        /// strings.
        /// </summary>
        public Registro0100 ComDNFCapacidadeVolumetrica(decimal dnfcapacidadevolumetrica)
        {
            DNFCapacidadeVolumetrica = dnfcapacidadevolumetrica;
            return Build();
        }

        public Registro0100 ComSeDicCodigoEan(string sediccodigoean)
        {
            SeDicCodigoEan = sediccodigoean;
            return Build();
        }

        public Registro0100 ComSeDicCodigoProdutoRelevante(string sediccodigoprodutorelevante)
        {
            SeDicCodigoProdutoRelevante = sediccodigoprodutorelevante;
            return Build();
        }

        /// <summary>
        /// Flag-like values such as this are plain strings; nothing limits them to S or N, so any
        /// text passed ends up in its column.
        /// </summary>
        public Registro0100 ComGerarScanc(string gerarscanc)
        {
            GerarScanc = gerarscanc;
            return Build();
        }

        public Registro0100 ComScancCodigoProduto(string scanccodigoproduto)
        {
            ScancCodigoProduto = scanccodigoproduto;
            return Build();
        }

        public Registro0100 ComScancContemGasolinaA(string scanccontemgasolinaa)
        {
            ScancContemGasolinaA = scanccontemgasolinaa;
            return Build();
        }

        public Registro0100 ComScancTipoProduto(string scanctipoproduto)
        {
            ScancTipoProduto = scanctipoproduto;
            return Build();
        }

        public Registro0100 ComGerarGrf(string gerargrf)
        {
            GerarGrf = gerargrf;
            return Build();
        }

        public Registro0100 ComGrfCodigoProduto(string grfcodigoproduto)
        {
            GrfCodigoProduto = grfcodigoproduto;
            return Build();
        }

        public Registro0100 ComDiefUnidade(string diefunidade)
        {
            DiefUnidade = diefunidade;
            return Build();
        }

        public Registro0100 ComDiefTipoProduto(string dieftipoproduto)
        {
            DiefTipoProduto = dieftipoproduto;
            return Build();
        }

        /// <summary>
        /// Like GerarScanc and GerarGrf, this flag is stored as text and is not linked to the code
        /// set through ComCodigoProduto88ST.
        /// </summary>
        public Registro0100 ComGera88STSintegra(string gera88stsintegra)
        {
            Gera88STSintegra = gera88stsintegra;
            return Build();
        }

        public Registro0100 ComCodigoProduto88ST(string codigoproduto88st)
        {
            CodigoProduto88ST = codigoproduto88st;
            return Build();
        }

        public Registro0100 ComGoInformacaoComplementarIpm(string goinformacaocomplementaripm)
        {
            GoInformacaoComplementarIpm = goinformacaocomplementaripm;
            return Build();
        }

        public Registro0100 ComGoCodigoProdutoIpm(string gocodigoprodutoipm)
        {
            GoCodigoProdutoIpm = gocodigoprodutoipm;
            return Build();
        }

        public Registro0100 ComGoProdutoRelacionado(string goprodutorelacionado)
        {
            GoProdutoRelacionado = goprodutorelacionado;
            return Build();
        }

        public Registro0100 ComAmCestaBasica(string amcestabasica)
        {
            AmCestaBasica = amcestabasica;
            return Build();
        }

        public Registro0100 ComAmCodigoProdutoDam(string amcodigoprodutodam)
        {
            AmCodigoProdutoDam = amcodigoprodutodam;
            return Build();
        }

        public Registro0100 ComRsProdutoIncluidoST(string rsprodutoincluidost)
        {
            RsProdutoIncluidoST = rsprodutoincluidost;
            return Build();
        }

        /// <summary>
        /// Takes the date as text, so no DateTime formatting applies; ComDataCadastro is the only
        /// setter whose value is formatted as a date.
        /// </summary>
        public Registro0100 ComRsDataInicioST(string rsdatainiciost)
        {
            RsDataInicioST = rsdatainiciost;
            return Build();
        }

        public Registro0100 ComRsProdutoPrecoTabelado(string rsprodutoprecotabelado)
        {
            RsProdutoPrecoTabelado = rsprodutoprecotabelado;
            return Build();
        }

        /// <summary>
        /// Although it holds a value, the argument is a string, so no decimal formatting is applied
        /// and the text is written as supplied.
        /// </summary>
        public Registro0100 ComRsValorUnitarioST(string rsvalorunitariost)
        {
            RsValorUnitarioST = rsvalorunitariost;
            return Build();
        }

        public Registro0100 ComRsMvaST(string rsmvast)
        {
            RsMvaST = rsmvast;
            return Build();
        }

        public Registro0100 ComRsGrupoST(string rsgrupost)
        {
            RsGrupoST = rsgrupost;
            return Build();
        }

        public Registro0100 ComPrEquipamentoEcf(string prequipamentoecf)
        {
            PrEquipamentoEcf = prequipamentoecf;
            return Build();
        }

        public Registro0100 ComMsPossuiIncentivoFiscal(string mspossuiincentivofiscal)
        {
            MsPossuiIncentivoFiscal = mspossuiincentivofiscal;
            return Build();
        }

        public Registro0100 ComDfProdutoSujeitoRegimeEspecial(string dfprodutosujeitoregimeespecial)
        {
            DfProdutoSujeitoRegimeEspecial = dfprodutosujeitoregimeespecial;
            return Build();
        }

        public Registro0100 ComDfItemPadraoRegimeEspecial(string dfitempadraoregimeespecial)
        {
            DfItemPadraoRegimeEspecial = dfitempadraoregimeespecial;
            return Build();
        }

        public Registro0100 ComPeTipoProduto(string petipoproduto)
        {
            PeTipoProduto = petipoproduto;
            return Build();
        }

        public Registro0100 ComSpControlaRessarcimentoCat(string spcontrolaressarcimentocat)
        {
            SpControlaRessarcimentoCat = spcontrolaressarcimentocat;
            return Build();
        }

        /// <summary>
        /// Date stored as a string, written through FormatarAlfanumerico like the other Sp control
        /// members.
        /// </summary>
        public Registro0100 ComSpDataInicioControleRessarcimentoCat(string spdatainiciocontroleressarcimentocat)
        {
            SpDataInicioControleRessarcimentoCat = spdatainiciocontroleressarcimentocat;
            return Build();
        }

        public Registro0100 ComSpValorUnitarioControleCat(string spvalorunitariocontrolecat)
        {
            SpValorUnitarioControleCat = spvalorunitariocontrolecat;
            return Build();
        }

        public Registro0100 ComSpQuantidadeControleCat(string spquantidadecontrolecat)
        {
            SpQuantidadeControleCat = spquantidadecontrolecat;
            return Build();
        }

        public Registro0100 ComSpValorFinalControleCat(string spvalorfinalcontrolecat)
        {
            SpValorFinalControleCat = spvalorfinalcontrolecat;
            return Build();
        }

        public Registro0100 ComSpedGenero(string spedgenero)
        {
            SpedGenero = spedgenero;
            return Build();
        }

        public Registro0100 ComSpedCodigoServico(string spedcodigoservico)
        {
            SpedCodigoServico = spedcodigoservico;
            return Build();
        }

        /// <summary>
        /// The only int argument. ObterLinha writes it through FormatarNumerico with 0 as the
        /// second argument.
        /// </summary>
        public Registro0100 ComSpedTipoItem(int spedtipoitem)
        {
            SpedTipoItem = spedtipoitem;
            return Build();
        }

        public Registro0100 ComSpedClassificacao(string spedclassificacao)
        {
            SpedClassificacao = spedclassificacao;
            return Build();
        }

        public Registro0100 ComSpedContaContabilEstoqueEmSeuPoder(string spedcontacontabilestoqueemseupoder)
        {
            SpedContaContabilEstoqueEmSeuPoder = spedcontacontabilestoqueemseupoder;
            return Build();
        }

        public Registro0100 ComSpedContaContabilEstoqueEmPoderTerceiros(string spedcontacontabilestoqueempoderterceiros)
        {
            SpedContaContabilEstoqueEmPoderTerceiros = spedcontacontabilestoqueempoderterceiros;
            return Build();
        }

        public Registro0100 ComSpedContaContabilEstoqueDeTerceiros(string spedcontacontabilestoquedeterceiros)
        {
            SpedContaContabilEstoqueDeTerceiros = spedcontacontabilestoquedeterceiros;
            return Build();
        }

        public Registro0100 ComSpedTipoReceita(string spedtiporeceita)
        {
            SpedTipoReceita = spedtiporeceita;
            return Build();
        }

        public Registro0100 ComSpedEnergiaEletricaGasCanalizado(string spedenergiaeletricagascanalizado)
        {
            SpedEnergiaEletricaGasCanalizado = spedenergiaeletricagascanalizado;
            return Build();
        }

        /// <summary>
        /// ObterLinha passes this DateTime to FormatarData with the .NET custom pattern dd/MM/yyyy,
        /// meaning two-digit day and month and a four-digit year. Without this call
        /// DateTime.MinValue is used.
        /// </summary>
        public Registro0100 ComDataCadastro(DateTime datacadastro)
        {
            DataCadastro = datacadastro;
            return Build();
        }

        public Registro0100 ComCodigoCombustivelTabelaDF(string codigocombustiveltabeladf)
        {
            CodigoCombustivelTabelaDF = codigocombustiveltabeladf;
            return Build();
        }

        public Registro0100 ComCodigoCombustivelTabelaANP(string codigocombustiveltabelaanp)
        {
            CodigoCombustivelTabelaANP = codigocombustiveltabelaanp;
            return Build();
        }

        public Registro0100 ComProdutoRelacionadoIncisoArt8(string produtorelacionadoincisoart8)
        {
            ProdutoRelacionadoIncisoArt8 = produtorelacionadoincisoart8;
            return Build();
        }

        public Registro0100 ComPermitirInformarDescricaoComplementarNotas(string permitirinformardescricaocomplementarnotas)
        {
            PermitirInformarDescricaoComplementarNotas = permitirinformardescricaocomplementarnotas;
            return Build();
        }

        public Registro0100 ComCodigoAtividade(string codigoatividade)
        {
            CodigoAtividade = codigoatividade;
            return Build();
        }

        public Registro0100 ComDaconTipoProduto(string dacontipoproduto)
        {
            DaconTipoProduto = dacontipoproduto;
            return Build();
        }

        public Registro0100 ComDaconCreditoPresumidoAtivAgroindustrial(string daconcreditopresumidoativagroindustrial)
        {
            DaconCreditoPresumidoAtivAgroindustrial = daconcreditopresumidoativagroindustrial;
            return Build();
        }

        /// <summary>
        /// Stored as given and written as an ordinary column; nothing in these files skips a record
        /// because of this value.
        /// </summary>
        public Registro0100 ComDesconsiderar(string desconsiderar)
        {
            Desconsiderar = desconsiderar;
            return Build();
        }

        public Registro0100 ComSpedContaContaContabilEstoqueEmProcesso(string spedcontacontacontabilestoqueemprocesso)
        {
            SpedContaContaContabilEstoqueEmProcesso = spedcontacontacontabilestoqueemprocesso;
            return Build();
        }

        public Registro0100 ComSpedContaContaContabilEstoqueEmProcessoHistorico(string spedcontacontacontabilestoqueemprocessohistorico)
        {
            SpedContaContaContabilEstoqueEmProcessoHistorico = spedcontacontacontabilestoqueemprocessohistorico;
            return Build();
        }

        public Registro0100 ComSpedContaContaContabilEstoqueAcabado(string spedcontacontacontabilestoqueacabado)
        {
            SpedContaContaContabilEstoqueAcabado = spedcontacontacontabilestoqueacabado;
            return Build();
        }

        public Registro0100 ComSpedContaContaContabilEstoqueAcabadoHistorico(string spedcontacontacontabilestoqueacabadohistorico)
        {
            SpedContaContaContabilEstoqueAcabadoHistorico = spedcontacontacontabilestoqueacabadohistorico;
            return Build();
        }

        /// <summary>
        /// CEST goes into the second-to-last column, just before RegistroExportacao.
        /// </summary>
        public Registro0100 ComCodigoCEST(string codigocest)
        {
            CodigoCEST = codigocest;
            return Build();
        }

        public Registro0100 ComRegistroExportacao(string registroexportacao)
        {
            RegistroExportacao = registroexportacao;
            return Build();
        }

        /// <summary>
        /// Replaces the nested record reference; null is accepted and stored.
        /// </summary>
        public Registro0100 ComRegistro0110(Registro0110 registro0110)
        {
            Registro0110 = registro0110;
            return Build();
        }

        /// <summary>
        /// Keeps the caller's sequence object itself, not a copy. This instance and every instance
        /// built from it afterwards share that object.
        /// </summary>
        public Registro0100 ComRegistro0115(IEnumerable<Registro0115> registro0115)
        {
            Registro0115 = registro0115;
            return Build();
        }

        public Registro0100 ComRegistro0120(IEnumerable<Registro0120> registro0120)
        {
            Registro0120 = registro0120;
            return Build();
        }

        public Registro0100 ComRegistro0130(IEnumerable<Registro0130> registro0130)
        {
            Registro0130 = registro0130;
            return Build();
        }

        /// <summary>
        /// Replaces the empty list set by the parameterless constructor. Passing null leaves
        /// Registro0135 null in this and later instances.
        /// </summary>
        public Registro0100 ComRegistro0135(IEnumerable<Registro0135> registro0135)
        {
            Registro0135 = registro0135;
            return Build();
        }

        /// <summary>
        /// Last setter of the chain; like the other nested members, its value is carried along but
        /// does not appear in ObterLinha.
        /// </summary>
        public Registro0100 ComRegistro0140(IEnumerable<Registro0140> registro0140)
        {
            Registro0140 = registro0140;
            return Build();
        }
    }
}
