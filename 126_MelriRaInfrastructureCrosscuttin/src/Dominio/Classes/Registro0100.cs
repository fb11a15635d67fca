/*
 * Holds one product record of the accounting export file. Callers start from Criar and fill it
 * through Com methods. Each Com method assigns one value and then calls Build, which copies every
 * stored value into a fresh instance through the private full constructor. Most members are stored
 * values with protected setters. The rest are computed when read: some are fixed constants for the
 * record code and empty columns, and some are text codes derived from the private product-type and
 * medicine-type fields. ObterLinha reads stored and computed members alike in a fixed order to
 * produce the text line, while the nested Registro0110 to Registro0140 values are only carried
 * along.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento;
    using System;
    using System.Collections.Generic;

    public partial class Registro0100 : IRegistro
    {
        /// <summary>
        /// Starting state used by Criar. Strings stay null, decimals and SpedTipoItem stay zero,
        /// DataCadastro stays DateTime.MinValue, and the medicine-type field stays null.
        /// Registro0110, Registro0115, Registro0120, Registro0130 and Registro0140 also stay null
        /// until their Com methods run.
        /// </summary>
        private Registro0100()
        {
            // Registro0135 is the only nested member given a starting value. Build passes this
            // same list object on, so every instance that descends from one Criar call shares it
            // until ComRegistro0135 replaces it.
            this.Registro0135 = new List<Registro0135>();
        }

        /// <summary>
        /// Full-state constructor, called only by Build. The parameter order must match the
        /// argument order in Build exactly. Many neighbouring parameters share a type (mostly
        /// string, some decimal), so a swap would still compile but would put a value into the
        /// wrong property.
        /// </summary>
        private Registro0100(
            string codigoproduto,
            string descricaoproduto,
            string codigonbm,
            string codigoncm,
            string codigoncmexterior,
            string codigobarras,
            string codigoimpostoimportacao,
            string codigogrupoprodutos,
            string unidademedida,
            TipoProdutoServico tipoproduto,
            TipoMedicamento tipomedicamento,
            decimal valorunitario,
            decimal quantidadeinicialestoque,
            decimal valorinicialestoque,
            string codigosituacaotributaria,
            decimal aliquotaicms,
            decimal aliquotaipi,
            string periodicidadeipi,
            string observacao,
            string exportaprodutodnf,
            string extipi,
            string dnfcodigoespecieproduto,
            string dnfunidademedidapadrao,
            decimal dnffatorcoversao,
            string dnfcodigoproduto,
            decimal dnfcapacidadevolumetrica,
            string sediccodigoean,
            string sediccodigoprodutorelevante,
            string gerarscanc,
            string scanccodigoproduto,
            string scanccontemgasolinaa,
            string scanctipoproduto,
            string gerargrf,
            string grfcodigoproduto,
            string diefunidade,
            string dieftipoproduto,
            string gera88stsintegra,
            string codigoproduto88st,
            string goinformacaocomplementaripm,
            string gocodigoprodutoipm,
            string goprodutorelacionado,
            string amcestabasica,
            string amcodigoprodutodam,
            string rsprodutoincluidost,
            string rsdatainiciost,
            string rsprodutoprecotabelado,
            string rsvalorunitariost,
            string rsmvast,
            string rsgrupost,
            string prequipamentoecf,
            string mspossuiincentivofiscal,
            string dfprodutosujeitoregimeespecial,
            string dfitempadraoregimeespecial,
            string petipoproduto,
            string spcontrolaressarcimentocat,
            string spdatainiciocontroleressarcimentocat,
            string spvalorunitariocontrolecat,
            string spquantidadecontrolecat,
            string spvalorfinalcontrolecat,
            string spedgenero,
            string spedcodigoservico,
            int spedtipoitem,
            string spedclassificacao,
            string spedcontacontabilestoqueemseupoder,
            string spedcontacontabilestoqueempoderterceiros,
            string spedcontacontabilestoquedeterceiros,
            string spedtiporeceita,
            string spedenergiaeletricagascanalizado,
            DateTime datacadastro,
            string codigocombustiveltabeladf,
            string codigocombustiveltabelaanp,
            string produtorelacionadoincisoart8,
            string permitirinformardescricaocomplementarnotas,
            string codigoatividade,
            string dacontipoproduto,
            string daconcreditopresumidoativagroindustrial,
            string desconsiderar,
            string spedcontacontacontabilestoqueemprocesso,
            string spedcontacontacontabilestoqueemprocessohistorico,
            string spedcontacontacontabilestoqueacabado,
            string spedcontacontacontabilestoqueacabadohistorico,
            string codigocest,
            string registroexportacao,
            Registro0110 registro0110,
            IEnumerable<Registro0115> registro0115,
            IEnumerable<Registro0120> registro0120,
            IEnumerable<Registro0130> registro0130,
            IEnumerable<Registro0135> registro0135,
            IEnumerable<Registro0140> registro0140)
        {
            // Each assignment copies a reference or a value. The new instance points at the same
            // string objects and the same nested record and sequence objects as the source
            // instance, so child sequences are shared, not duplicated.
            CodigoProduto = codigoproduto;
            DescricaoProduto = descricaoproduto;
            CodigoNBM = codigonbm;
            CodigoNCM = codigoncm;
            CodigoNCMExterior = codigoncmexterior;
            CodigoBarras = codigobarras;
            CodigoImpostoImportacao = codigoimpostoimportacao;
            CodigoGrupoProdutos = codigogrupoprodutos;
            UnidadeMedida = unidademedida;
            // The product type and medicine type go into private fields rather than properties,
            // because the public TipoProduto and TipoMedicamento members are text codes computed
            // from them on every read.
            _tipoProdutoServico = tipoproduto;
            _tipoMedicamento = tipomedicamento;
            ValorUnitario = valorunitario;
            QuantidadeInicialEstoque = quantidadeinicialestoque;
            ValorInicialEstoque = valorinicialestoque;
            CodigoSituacaoTributaria = codigosituacaotributaria;
            AliquotaIcms = aliquotaicms;
            AliquotaIpi = aliquotaipi;
            PeriodicidadeIpi = periodicidadeipi ;
            Observacao = observacao;
            ExportaProdutoDNF = exportaprodutodnf;
            ExTIpi = extipi;
            DNFCodigoEspecieProduto = dnfcodigoespecieproduto;
            DNFUnidadeMedidaPadrao = dnfunidademedidapadrao;
            DNFFatorCoversao = dnffatorcoversao;
            DNFCodigoProduto = dnfcodigoproduto;
            DNFCapacidadeVolumetrica = dnfcapacidadevolumetrica;
            SeDicCodigoEan = sediccodigoean;
            SeDicCodigoProdutoRelevante = sediccodigoprodutorelevante;
            GerarScanc = gerarscanc;
            ScancCodigoProduto = scanccodigoproduto;
            ScancContemGasolinaA = scanccontemgasolinaa;
            ScancTipoProduto = scanctipoproduto;
            GerarGrf = gerargrf;
            GrfCodigoProduto = grfcodigoproduto;
            DiefUnidade = diefunidade;
            DiefTipoProduto = dieftipoproduto;
            Gera88STSintegra = gera88stsintegra;
            CodigoProduto88ST = codigoproduto88st;
            GoInformacaoComplementarIpm = goinformacaocomplementaripm;
            GoCodigoProdutoIpm = gocodigoprodutoipm;
            GoProdutoRelacionado = goprodutorelacionado;
            AmCestaBasica = amcestabasica;
            AmCodigoProdutoDam = amcodigoprodutodam;
            RsProdutoIncluidoST = rsprodutoincluidost;
            RsDataInicioST = rsdatainiciost;
            RsProdutoPrecoTabelado = rsprodutoprecotabelado;
            RsValorUnitarioST = rsvalorunitariost;
            RsMvaST = rsmvast;
            RsGrupoST = rsgrupost;
            PrEquipamentoEcf = prequipamentoecf;
            MsPossuiIncentivoFiscal = mspossuiincentivofiscal;
            DfProdutoSujeitoRegimeEspecial = dfprodutosujeitoregimeespecial;
            DfItemPadraoRegimeEspecial = dfitempadraoregimeespecial;
            PeTipoProduto = petipoproduto;
            SpControlaRessarcimentoCat = spcontrolaressarcimentocat;
            SpDataInicioControleRessarcimentoCat = spdatainiciocontroleressarcimentocat;
            SpValorUnitarioControleCat = spvalorunitariocontrolecat;
            SpQuantidadeControleCat = spquantidadecontrolecat;
            SpValorFinalControleCat = spvalorfinalcontrolecat;
            SpedGenero = spedgenero;
            SpedCodigoServico = spedcodigoservico;
            // SpedTipoItem is the only int among the stored values. ObterLinha formats it with
            // FormatarNumerico and a second argument of 0, while the decimals use 2.
            SpedTipoItem = spedtipoitem;
            SpedClassificacao = spedclassificacao;
            SpedContaContabilEstoqueEmSeuPoder = spedcontacontabilestoqueemseupoder;
            SpedContaContabilEstoqueEmPoderTerceiros = spedcontacontabilestoqueempoderterceiros;
            SpedContaContabilEstoqueDeTerceiros = spedcontacontabilestoquedeterceiros;
            SpedTipoReceita = spedtiporeceita;
            SpedEnergiaEletricaGasCanalizado = spedenergiaeletricagascanalizado;
            DataCadastro = datacadastro;
            CodigoCombustivelTabelaDF = codigocombustiveltabeladf;
            CodigoCombustivelTabelaANP = codigocombustiveltabelaanp;
            ProdutoRelacionadoIncisoArt8 = produtorelacionadoincisoart8;
            PermitirInformarDescricaoComplementarNotas = permitirinformardescricaocomplementarnotas;
            CodigoAtividade = codigoatividade;
            DaconTipoProduto = dacontipoproduto;
            DaconCreditoPresumidoAtivAgroindustrial = daconcreditopresumidoativagroindustrial;
            Desconsiderar = desconsiderar;
            SpedContaContaContabilEstoqueEmProcesso = spedcontacontacontabilestoqueemprocesso;
            SpedContaContaContabilEstoqueEmProcessoHistorico = spedcontacontacontabilestoqueemprocessohistorico;
            SpedContaContaContabilEstoqueAcabado = spedcontacontacontabilestoqueacabado;
            SpedContaContaContabilEstoqueAcabadoHistorico = spedcontacontacontabilestoqueacabadohistorico;
            CodigoCEST = codigocest;
            RegistroExportacao = registroexportacao;
            // The nested records and sequences are stored here but never written by ObterLinha.
            // Any output for them depends on code that reads these properties.
            Registro0110 = registro0110;
            Registro0115 = registro0115;
            Registro0120 = registro0120;
            Registro0130 = registro0130;
            Registro0135 = registro0135;
            Registro0140 = registro0140;
        }

        /// <summary>
        /// Returns a new instance holding every current value, including the two private type
        /// fields. The receiver is not touched, so both objects hold equal values until either one
        /// is changed. A property added to the class must be added both here and to the full
        /// constructor; otherwise each Build call resets it to its default in the returned
        /// instance.
        /// </summary>
        protected Registro0100 Build()
        {
            return new Registro0100(
                CodigoProduto,
                DescricaoProduto,
                CodigoNBM,
                CodigoNCM,
                CodigoNCMExterior,
                CodigoBarras,
                CodigoImpostoImportacao,
                CodigoGrupoProdutos,
                UnidadeMedida,
                _tipoProdutoServico,
                _tipoMedicamento,
                ValorUnitario,
                QuantidadeInicialEstoque,
                ValorInicialEstoque,
                CodigoSituacaoTributaria,
                AliquotaIcms,
                AliquotaIpi,
                PeriodicidadeIpi,
                Observacao,
                ExportaProdutoDNF,
                ExTIpi,
                DNFCodigoEspecieProduto,
                DNFUnidadeMedidaPadrao,
                DNFFatorCoversao,
                DNFCodigoProduto,
                DNFCapacidadeVolumetrica,
                SeDicCodigoEan,
                SeDicCodigoProdutoRelevante,
                GerarScanc,
                ScancCodigoProduto,
                ScancContemGasolinaA,
                ScancTipoProduto,
                GerarGrf,
                GrfCodigoProduto,
                DiefUnidade,
                DiefTipoProduto,
                Gera88STSintegra,
                CodigoProduto88ST,
                GoInformacaoComplementarIpm,
                GoCodigoProdutoIpm,
                GoProdutoRelacionado,
                AmCestaBasica,
                AmCodigoProdutoDam,
                RsProdutoIncluidoST,
                RsDataInicioST,
                RsProdutoPrecoTabelado,
                RsValorUnitarioST,
                RsMvaST,
                RsGrupoST,
                PrEquipamentoEcf,
                MsPossuiIncentivoFiscal,
                DfProdutoSujeitoRegimeEspecial,
                DfItemPadraoRegimeEspecial,
                PeTipoProduto,
                SpControlaRessarcimentoCat,
                SpDataInicioControleRessarcimentoCat,
                SpValorUnitarioControleCat,
                SpQuantidadeControleCat,
                SpValorFinalControleCat,
                SpedGenero,
                SpedCodigoServico,
                SpedTipoItem,
                SpedClassificacao,
                SpedContaContabilEstoqueEmSeuPoder,
                SpedContaContabilEstoqueEmPoderTerceiros,
                SpedContaContabilEstoqueDeTerceiros,
                SpedTipoReceita,
                SpedEnergiaEletricaGasCanalizado,
                DataCadastro,
                CodigoCombustivelTabelaDF,
                CodigoCombustivelTabelaANP,
                ProdutoRelacionadoIncisoArt8,
                PermitirInformarDescricaoComplementarNotas,
                CodigoAtividade,
                DaconTipoProduto,
                DaconCreditoPresumidoAtivAgroindustrial,
                Desconsiderar,
                SpedContaContaContabilEstoqueEmProcesso,
                SpedContaContaContabilEstoqueEmProcessoHistorico,
                SpedContaContaContabilEstoqueAcabado,
                SpedContaContaContabilEstoqueAcabadoHistorico,
                CodigoCEST,
                RegistroExportacao,
                Registro0110,
                Registro0115,
                Registro0120,
                Registro0130,
                Registro0135,
                Registro0140);
        }

        /// <summary>
        /// Record code that ObterLinha writes as the first column. It is a constant and has no
        /// setter, so it does not depend on the instance's state.
        /// </summary>
        public string Tipo
        {
            get
            {
                return "0100";
            }
        }

        /// <summary>
        /// The stored properties have protected setters. Outside code changes them only through the
        /// Com methods, which return a new instance after each change.
        /// </summary>
        public string CodigoProduto { get; protected set; }

        public string DescricaoProduto { get; protected set; }

        public string CodigoNBM { get; protected set; }

        public string CodigoNCM { get; protected set; }

        public string CodigoNCMExterior { get; protected set; }

        public string CodigoBarras { get; protected set; }

        public string CodigoImpostoImportacao { get; protected set; }

        public string CodigoGrupoProdutos { get; protected set; }

        public string UnidadeMedida { get; protected set; }

        /// <summary>
        /// Always N. No field or setter backs it, so no product reports an inventory unit that
        /// differs from the commercial unit.
        /// </summary>
        public string UnidadeMedidaInventariaDiferenteComercializada
        {
            get
            {
                return "N";
            }
        }

        /// <summary>
        /// M only when the product type is TipoProdutoServico.Medicamento; every other value of the
        /// field yields O.
        /// </summary>
        public string TipoProduto
        {
            get
            {
                return _tipoProdutoServico == TipoProdutoServico.Medicamento
                    ? "M"
                    : "O";
            }
        }

        /// <summary>
        /// Fixed empty column, like DescricaoArmaFogo and CodigoChassiVeiculo. These keep their
        /// position in the line without carrying data.
        /// </summary>
        public string TipoArmaFogo
        {
            get
            {
                return string.Empty;
            }
        }

        public string DescricaoArmaFogo
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Empty unless the product type is Medicamento. Otherwise the stored medicine type is
        /// matched by runtime type: Similar gives 0, Generico gives 1, and anything else gives 2. A
        /// null field also gives 2, because an is test on null is false. Similar is tested first,
        /// so a type deriving from Similar yields 0. Example: with type Medicamento and a Generico
        /// instance the result is 1; with type Servico and the same instance it is the empty
        /// string.
        /// </summary>
        public string TipoMedicamento
        {
            get
            {
                return _tipoProdutoServico != TipoProdutoServico.Medicamento
                    ? string.Empty
                    : (_tipoMedicamento is Similar
                        ? 0
                        : _tipoMedicamento is Generico
                            ? 1
                            : 2).ToString();
            }
        }

        /// <summary>
        /// Backing state for TipoProduto, ServicoTributado and ProdutoEscrituradoLMC, and the gate
        /// that decides whether TipoMedicamento is written. It is set only by the full constructor
        /// and ComTipoProduto.
        /// </summary>
        private TipoProdutoServico _tipoProdutoServico;

        /// <summary>
        /// Read only by TipoMedicamento, and only when the product type is Medicamento. It is set
        /// by the full constructor and ComTipoMedicamento.
        /// </summary>
        private TipoMedicamento _tipoMedicamento;

        /// <summary>
        /// S only for TipoProdutoServico.Servico, otherwise N, so medicine and fuel products always
        /// report N in this column.
        /// </summary>
        public string ServicoTributado
        {
            get
            {
                return _tipoProdutoServico == TipoProdutoServico.Servico
                    ? "S"
                    : "N";
            }
        }

        /// <summary>
        /// Always empty; it only holds its column in the line.
        /// </summary>
        public string CodigoChassiVeiculo
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The decimal values are stored exactly as given, with no rounding, sign or range check.
        /// The only formatting happens in ObterLinha, through FormatarNumerico with a second
        /// argument of 2.
        /// </summary>
        public decimal ValorUnitario { get; protected set; }

        public decimal QuantidadeInicialEstoque { get; protected set; }

        public decimal ValorInicialEstoque { get; protected set; }

        public string CodigoSituacaoTributaria { get; protected set; }

        public decimal AliquotaIcms { get; protected set; }

        public decimal AliquotaIpi { get; protected set; }

        public string PeriodicidadeIpi { get; protected set; }

        public string Observacao { get; protected set; }

        public string ExportaProdutoDNF { get; protected set; }

        public string ExTIpi { get; protected set; }

        public string DNFCodigoEspecieProduto { get; protected set; }

        public string DNFUnidadeMedidaPadrao { get; protected set; }

        public decimal DNFFatorCoversao { get; protected set; }

        public string DNFCodigoProduto { get; protected set; }

        public decimal DNFCapacidadeVolumetrica { get; protected set; }

        public string SeDicCodigoEan { get; protected set; }

        public string SeDicCodigoProdutoRelevante { get; protected set; }

        public string GerarScanc { get; protected set; }

        public string ScancCodigoProduto { get; protected set; }

        public string ScancContemGasolinaA { get; protected set; }

        public string ScancTipoProduto { get; protected set; }

        public string GerarGrf { get; protected set; }

        public string GrfCodigoProduto { get; protected set; }

        public string DiefUnidade { get; protected set; }

        public string DiefTipoProduto { get; protected set; }

        public string Gera88STSintegra { get; protected set; }

        public string CodigoProduto88ST { get; protected set; }

        public string GoInformacaoComplementarIpm { get; protected set; }

        public string GoCodigoProdutoIpm { get; protected set; }

        public string GoProdutoRelacionado { get; protected set; }

        public string AmCestaBasica { get; protected set; }

        public string AmCodigoProdutoDam { get; protected set; }

        public string RsProdutoIncluidoST { get; protected set; }

        /// <summary>
        /// RsDataInicioST and the Rs and Sp value, quantity and date members near it are strings,
        /// not DateTime or decimal. They reach the line through FormatarAlfanumerico exactly as
        /// supplied, without the numeric or date formatting that ValorUnitario or DataCadastro get.
        /// </summary>
        public string RsDataInicioST { get; protected set; }

        public string RsProdutoPrecoTabelado { get; protected set; }

        public string RsValorUnitarioST { get; protected set; }

        public string RsMvaST { get; protected set; }

        public string RsGrupoST { get; protected set; }

        public string PrEquipamentoEcf { get; protected set; }

        public string MsPossuiIncentivoFiscal { get; protected set; }

        public string DfProdutoSujeitoRegimeEspecial { get; protected set; }

        public string DfItemPadraoRegimeEspecial { get; protected set; }

        public string PeTipoProduto { get; protected set; }

        public string SpControlaRessarcimentoCat { get; protected set; }

        public string SpDataInicioControleRessarcimentoCat { get; protected set; }

        public string SpValorUnitarioControleCat { get; protected set; }

        public string SpQuantidadeControleCat { get; protected set; }

        public string SpValorFinalControleCat { get; protected set; }

        public string SpedGenero { get; protected set; }

        public string SpedCodigoServico { get; protected set; }

        public int SpedTipoItem { get; protected set; }

        public string SpedClassificacao { get; protected set; }

        public string SpedContaContabilEstoqueEmSeuPoder { get; protected set; }

        public string SpedContaContabilEstoqueEmPoderTerceiros { get; protected set; }

        public string SpedContaContabilEstoqueDeTerceiros { get; protected set; }

        public string SpedTipoReceita { get; protected set; }

        public string SpedEnergiaEletricaGasCanalizado { get; protected set; }

        /// <summary>
        /// DataCadastro is a non-nullable DateTime, so a record whose date was never set carries
        /// DateTime.MinValue into FormatarData.
        /// </summary>
        public DateTime DataCadastro { get; protected set; }

        /// <summary>
        /// S only for TipoProdutoServico.Combustivel, otherwise N. Like the other derived flags it
        /// follows the product type and cannot be set on its own.
        /// </summary>
        public string ProdutoEscrituradoLMC
        {
            get
            {
                return _tipoProdutoServico == TipoProdutoServico.Combustivel
                    ? "S"
                    : "N";
            }
        }

        public string CodigoCombustivelTabelaDF { get; protected set; }

        public string CodigoCombustivelTabelaANP { get; protected set; }

        public string ProdutoRelacionadoIncisoArt8 { get; protected set; }

        public string PermitirInformarDescricaoComplementarNotas { get; protected set; }

        public string CodigoAtividade { get; protected set; }

        public string DaconTipoProduto { get; protected set; }

        public string DaconCreditoPresumidoAtivAgroindustrial { get; protected set; }

        public string Desconsiderar { get; protected set; }

        /// <summary>
        /// These stored strings through RegistroExportacao fill the last columns of the line, after
        /// Desconsiderar and before the final delimiter.
        /// </summary>
        public string SpedContaContaContabilEstoqueEmProcesso { get; protected set; }
        public string SpedContaContaContabilEstoqueEmProcessoHistorico { get; protected set; }
        public string SpedContaContaContabilEstoqueAcabado { get; protected set; }
        public string SpedContaContaContabilEstoqueAcabadoHistorico { get; protected set; }
        public string CodigoCEST { get; protected set; }
        public string RegistroExportacao { get; protected set; }
        /// <summary>
        /// A single nested record that starts null; unlike Registro0135 it gets no starting value.
        /// </summary>
        public Registro0110 Registro0110 { get; protected set; }
        /// <summary>
        /// The child sequences are kept as the caller's IEnumerable references. If the caller later
        /// changes the underlying collection, every instance sharing that reference sees the
        /// change. A deferred query is evaluated again each time it is enumerated.
        /// </summary>
        public IEnumerable<Registro0115> Registro0115 { get; protected set; }
        public IEnumerable<Registro0120> Registro0120 { get; protected set; }
        public IEnumerable<Registro0130> Registro0130 { get; protected set; }
        public IEnumerable<Registro0135> Registro0135 { get; protected set; }
        public IEnumerable<Registro0140> Registro0140 { get; protected set; }
    }
}
