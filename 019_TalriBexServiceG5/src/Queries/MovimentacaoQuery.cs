/*
 * Builds SQL select definitions for movements, their items, numbering, NF-e inutilization records,
 * custom-field objects and pharmacy records, all through the SqlSelect join and filter builder.
 * Two private templates hold the large join graphs for movement headers and movement items, and
 * they are built once when the class is initialized. The public members return selects to run:
 * most are properties that build a fresh SqlSelect on every access, while the movement and item
 * methods start from a template through Init() and add a Where on an inclusive id range.
 * MaxIdMovimentacao is the only raw SQL string.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.Dapper.Framework.SqlBuilder.SqlFilter;
using TalriBex.ServiceG5.Objects.Ecfs;
using TalriBex.ServiceG5.Objects.FarmaciaPopular;
using TalriBex.ServiceG5.Objects.Mfes;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Objects.NaturezasOperacao;
using TalriBex.ServiceG5.Objects.Postos;
using TalriBex.ServiceG5.Objects.RegistrosRz;
using TalriBex.ServiceG5.Objects.Sats;
using TalriBex.ServiceG5.Objects.Sngpc;
using TalriBex.ServiceG5.Types;
using System.Linq;
using TalriBex.ServiceG5.Objects.EspeciesPagamento;
using TalriBex.ServiceG5.Objects.ContraVales;
using TalriBex.ServiceG5.Objects.Cheques;
using TalriBex.ServiceG5.Objects.Cartoes;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using TalriBex.ServiceG5.Objects.Objetos;

namespace TalriBex.ServiceG5.Queries
{
    /// <summary>
    /// Stateless query catalogue: the only shared state is the two private readonly join templates,
    /// and no member here executes a query.
    /// </summary>
    public class MovimentacaoQuery
    {
        /// <summary>
        /// The custom-field join's condition refers only to CampoPersonalizado, so each object row
        /// is combined with every field of the Objetos module. InformacaoCampoPersonalizado then
        /// matches on both the object and the field, which gives one row per object and field, with
        /// null values where the object has no value for that field. An object with three such
        /// fields therefore yields three rows.
        /// </summary>
        public static SqlSelect<Objeto> Objeto => new SqlSelect<Objeto>()
                                                          .LeftJoin<Objeto, ObjetoVeiculo>((ob, obVeiculo) => ob.ObjetoVeiculoId == obVeiculo.Id)
                                                          .LeftJoin<CampoPersonalizado>(cp => cp.Modulo == Modulo.Objetos)
                                                          .LeftJoin<Objeto, CampoPersonalizado, InformacaoCampoPersonalizado>((ob, cp, icp) => ob.Id == icp.IdPai && cp.Id == icp.CampoPersonalizadoId);

        /// <summary>
        /// Header template shared by both range queries. Only MovimentacaoDocumentoFiscal is an
        /// inner join, so movements with no matching fiscal document are dropped, while every other
        /// related table is optional and comes back null when absent. Several joins go from the
        /// parent Id to a child's MovimentacaoId or MovimentacaoDocumentoFiscalId (payments,
        /// observations, volumes, situations, referenced documents, objects), so one movement can
        /// come back as many rows; two payments and two volumes already give four rows. The lambda
        /// parameter names, such as moDocFiscal and moRef, are the names the range filters below
        /// pass as SqlAlias.
        /// </summary>
        private static readonly SqlSelect<Movimentacao> Movimentacao
                                        = new SqlSelect<Movimentacao>()
                                                .InnerJoin<Movimentacao, MovimentacaoDocumentoFiscal>((mo, moDocFiscal) => mo.MovimentacaoDocFiscalId == moDocFiscal.Id)
                                                .LeftJoin<MovimentacaoDocumentoFiscal, NaturezaOperacao >((moDocFiscal, natOp) => moDocFiscal.NaturezaOperacaoId == natOp.Id)
                                                .LeftJoin<MovimentacaoDocumentoFiscal, MovimentacaoIdentificacaoNfe>((moDocFiscal, moIdeNfe) => moDocFiscal.MovimentacaoIdentificacaoNfeId == moIdeNfe.Id)
                                                .LeftJoin<MovimentacaoDocumentoFiscal, MovimentacaoExportacao>((moDocFiscal, moExp) => moDocFiscal.MovimentacaoExportacaoId == moExp.Id)
                                                .LeftJoin<MovimentacaoDocumentoFiscal, MovimentacaoDocumentoFiscalEcf>((moDocFiscal, moDocFiscalEcf) => moDocFiscal.MovimentacaoDocFiscalEcfId == moDocFiscalEcf.Id)
                                                .LeftJoin<MovimentacaoDocumentoFiscal, MovimentacaoObservacao>((moDocFiscal, moObs) => moDocFiscal.Id == moObs.MovimentacaoDocumentoFiscalId)
                                                .LeftJoin<MovimentacaoDocumentoFiscal, MovimentacaoPessoaHistorico>((moDocFiscal, moPeHist) => moDocFiscal.Id == moPeHist.MovimentacaoDocumentoFiscalId)
                                                .LeftJoin<MovimentacaoDocumentoFiscal, Ecf>((moDocFiscal, ecf) => moDocFiscal.EcfId == ecf.Id)
                                                .LeftJoin<MovimentacaoDocumentoFiscal, Sat>((moDocFiscal, sat) => moDocFiscal.SatId == sat.Id)
                                                .LeftJoin<MovimentacaoDocumentoFiscal, Mfe>((moDocFiscal, mfe) => moDocFiscal.MfeId == mfe.Id)
                                                .LeftJoin<MovimentacaoPessoaHistorico, MovimentacaoDocumentoHistorico>((moPeHist, moDocHist) => moPeHist.Id == moDocHist.MovimentacaoPessoaHistoricoId)
                                                .LeftJoin<MovimentacaoPessoaHistorico, MovimentacaoEnderecoHistorico>((moPeHist, movEndHist) => moPeHist.Id == movEndHist.MovimentacaoPessoaHistoricoId)
                                                .LeftJoin<MovimentacaoPessoaHistorico, MovimentacaoTelefoneHistorico>((moPeHist, moTelHist) => moPeHist.Id == moTelHist.MovimentacaoPessoaHistoricoId)
                                                .LeftJoin<MovimentacaoPessoaHistorico, MovimentacaoEmailHistorico>((moPeHist, moEmailHist) => moPeHist.Id == moEmailHist.MovimentacaoPessoaHistoricoId)
                                                .LeftJoin<MovimentacaoPessoaHistorico, MovimentacaoVeiculoHistorico>((moPeHist, moVeicHist) => moPeHist.Id == moVeicHist.MovimentacaoPessoaHistoricoId)
                                                .LeftJoin<Movimentacao, MovimentacaoTotalizacao>((mo, movTot) => mo.MovimentacaoTotalizacaoId == movTot.Id)
                                                .LeftJoin<Movimentacao, MovimentacaoUsuario>((mo, moUsu) => mo.MovimentacaoUsuarioId == moUsu.Id)
                                                .LeftJoin<Movimentacao, MovimentacaoTransportadora>((mo, moTrans) => mo.MovimentacaoTransportadoraId == moTrans.Id)
                                                .LeftJoin<Movimentacao, MovimentacaoCliente>((mo, moCli) => mo.MovimentacaoClienteId == moCli.Id)
                                                .LeftJoin<Movimentacao, MovimentacaoFornecedor>((mo, moFor) => mo.MovimentacaoFornecedorId == moFor.Id)
                                                .LeftJoin<Movimentacao, MovimentacaoVendedor>((mo, moVen) => mo.MovimentacaoVendedorId == moVen.Id)
                                                .LeftJoin<Movimentacao, MovimentacaoTecnico>((mo, moTec) => mo.MovimentacaoTecnicoId == moTec.Id)
                                                .LeftJoin<Movimentacao, MovimentacaoDavOs>((mo, moDavOs) => mo.MovimentacaoDavOsId == moDavOs.Id)
                                                .LeftJoin<Movimentacao, MovimentacaoObjeto>((mo, moObjeto) => mo.Id == moObjeto.MovimentacaoId)
                                                .LeftJoin<Movimentacao, MovimentacaoTabelaPreco>((mo, moTabPreco) => mo.MovimentacaoTabelaPrecoId == moTabPreco.Id)
                                                .LeftJoin<Movimentacao, MovimentacaoEspeciePagamento>((mo, moEspPag) => mo.Id == moEspPag.MovimentacaoId)
                                                .LeftJoin<MovimentacaoEspeciePagamento, EspeciePagamento>((moEspPag, espPag) => moEspPag.EspeciePagamentoId == espPag.Id)
                                                .LeftJoin<MovimentacaoEspeciePagamento, ContraVale>((moEspPag, contraVale) => moEspPag.Id == contraVale.MovimentacaoEspeciePagamentoId)
                                                .LeftJoin<MovimentacaoEspeciePagamento, Cheque>((moEspPag, cheque) => moEspPag.Id == cheque.MovimentacaoEspeciePagamentoId)
                                                .LeftJoin<MovimentacaoEspeciePagamento, Cartao>((moEspPag, cartao) => moEspPag.CartaoId == cartao.Id)
                                                .LeftJoin<Movimentacao, MovimentacaoReferenciada>((mo, moRef) => mo.Id == moRef.MovimentacaoId)
                                                .LeftJoin<MovimentacaoReferenciada, MovimentacaoNfp>((moRef, moNfp) => moRef.MovimentacaoNfpId == moNfp.Id)
                                                .LeftJoin<MovimentacaoReferenciada, MovimentacaoDocumentoRef>((moRef, moDocRef) => moRef.MovDocumentoReferenciadoId == moDocRef.Id)
                                                .LeftJoin<Movimentacao, MovimentacaoVolume>((mo, moVolume) => mo.Id == moVolume.MovimentacaoId)
                                                .LeftJoin<Movimentacao, MovimentacaoSituacao>((mo, moSituacao) => mo.Id == moSituacao.MovimentacaoId)
                                                .LeftJoin<Movimentacao, MovimentacaoConvenio>((mo, moConv) => mo.MovimentacaoConvenioId == moConv.Id);

        /// <summary>
        /// R01, R02 and R03 records are read with plain selects that have no joins or filters,
        /// built fresh on each access.
        /// </summary>
        public static SqlSelect<RegistroR01> RegistroR01 => new SqlSelect<RegistroR01>();
        public static SqlSelect<RegistroR02> RegistroR02 => new SqlSelect<RegistroR02>();
        public static SqlSelect<RegistroR03> RegistroR03 => new SqlSelect<RegistroR03>();

        /// <summary>
        /// Rows whose CodigoSituacao equals the string "0" are left out, and every other row of the
        /// table is returned.
        /// </summary>
        public static SqlSelect<MovimentacaoNfeInutilizada> MovimentacaoNfeInutilizada
                => new SqlSelect<MovimentacaoNfeInutilizada>()
                          .Where(new SqlFilter<MovimentacaoNfeInutilizada>(ImmutableList<ISqlFilterItem>.Empty)
                                        .From<string>(x => x.CodigoSituacao, null).NotEqualTo("0"));

        /// <summary>
        /// Selects movements whose Id lies between idInicial and idFinal, both ends included, whose
        /// origin is not MesaContaCliente and whose Numero is above zero. The last condition keeps
        /// only movements for which the left join to MovimentacaoReferenciada, aliased moRef, found
        /// a row. For example, (100, 200) returns referenced movements with Ids 100 through 200,
        /// and if idInicial is greater than idFinal no row can satisfy both bounds. The filter is
        /// added after Movimentacao.Init(), and the static template field itself is never
        /// reassigned.
        /// </summary>
        public static SqlSelect<Movimentacao> MovimentacaoComReferencia(int idInicial, int idFinal)
            => Movimentacao.Init().Where(new SqlFilter<Movimentacao>(ImmutableList<ISqlFilterItem>.Empty)
                                                   .From<int>(x => x.Id, null).GreaterThanOrEqual(idInicial)
                                                   .And<int>(x => x.Id, null).LessThanOrEqual(idFinal)
                                                   .And<OrigemMovimentacao>(x => x.Origem, null).NotEqualTo(OrigemMovimentacao.MesaContaCliente)
                                                   .And<int>(x => x.Numero, null).GreaterThan(0)
                                                   .And<MovimentacaoReferenciada, int>(x => x.Id, new SqlAlias("moRef")).IsNotNull());

        /// <summary>
        /// Complements MovimentacaoComReferencia over the same id range and with the same origin
        /// and Numero conditions, but it requires that no MovimentacaoReferenciada row matched
        /// (moRef Id is null). It also drops movements whose fiscal document, through the
        /// moDocFiscal alias, has FinalidadeNota DevolucaoRetorno. For one range, a movement with a
        /// reference lands only in the first query and one without lands only here, unless its
        /// purpose is DevolucaoRetorno, in which case it is in neither.
        /// </summary>
        public static SqlSelect<Movimentacao> MovimentacaoSemReferencia(int idInicial, int idFinal)
            => Movimentacao.Init().Where(new SqlFilter<Movimentacao>(ImmutableList<ISqlFilterItem>.Empty)
                                                   .From<int>(x => x.Id, null).GreaterThanOrEqual(idInicial)
                                                   .And<int>(x => x.Id, null).LessThanOrEqual(idFinal)
                                                   .And<OrigemMovimentacao>(x => x.Origem, null).NotEqualTo(OrigemMovimentacao.MesaContaCliente)
                                                   .And<int>(x => x.Numero, null).GreaterThan(0)
                                                   .And<MovimentacaoDocumentoFiscal, FinalidadeNota?>(x => x.FinalidadeNota, new SqlAlias("moDocFiscal")).NotEqualTo(FinalidadeNota.DevolucaoRetorno)
                                                   .And<MovimentacaoReferenciada, int>(x => x.Id, new SqlAlias("moRef")).IsNull());

        /// <summary>
        /// coalesce turns the null that max returns for an empty movimentacao table into 0, so the
        /// scalar is always a number; with ids up to 5000 it returns 5000.
        /// </summary>
        public static string MaxIdMovimentacao => "select coalesce(max(id), 0) from movimentacao";
        /// <summary>
        /// Item template, built once. ICMS, IPI, PIS, COFINS, ISSQN, import tax and destination-UF
        /// ICMS all hang off MovimentacaoItemTotalizacao, so they are null whenever the item has no
        /// totalization row. NaturezaReceita is joined twice, once for PIS and once for COFINS, and
        /// the separate aliases natReceitaPis and natReceitaCofins keep the two joins apart. The
        /// joins on MovimentacaoItemId (grade, person, serial, lot, import declaration and its
        /// additions, LMC purchase and sale) are one-to-many, so an item with three serials and two
        /// lots yields six rows. Abastecimento is reached only through an LMC sale row.
        /// </summary>
        private static readonly SqlSelect<MovimentacaoItem> MovimentacaoBaseItem = new SqlSelect<MovimentacaoItem>()
                                                                                        .LeftJoin<MovimentacaoItem, MovimentacaoItemHistorico>((mo, moItemHist) => mo.MovimentacaoItemHistoricoId == moItemHist.Id)
                                                                                        .LeftJoin<MovimentacaoItem, MovimentacaoTabelaPreco>((mo, moItemTabPreco) => mo.MovimentacaoItemTabelaPrecoId == moItemTabPreco.Id)
                                                                                        .LeftJoin<MovimentacaoItem, MovimentacaoItemTotalizacao>((mo, moItemTot) => mo.MovimentacaoItemTotalizacaoId == moItemTot.Id)
                                                                                        .LeftJoin<MovimentacaoItemTotalizacao, MovimentacaoItemIpi>((moItemTot, moItemIpi) => moItemTot.MovimentacaoItemIpiId == moItemIpi.Id)
                                                                                        .LeftJoin<MovimentacaoItemTotalizacao, MovimentacaoItemPis>((moItemTot, moItemPis) => moItemTot.MovimentacaoItemPisId == moItemPis.Id)
                                                                                        .LeftJoin<MovimentacaoItemPis, NaturezaReceita>((moItemPis, natReceitaPis) => moItemPis.IdNaturezaReceita == natReceitaPis.Id)
                                                                                        .LeftJoin<MovimentacaoItemTotalizacao, MovimentacaoItemCofins>((moItemTot, moItemCofins) => moItemTot.MovimentacaoItemCofinsId == moItemCofins.Id)
                                                                                        .LeftJoin<MovimentacaoItemCofins, NaturezaReceita>((moItemCofins, natReceitaCofins) => moItemCofins.IdNaturezaReceita == natReceitaCofins.Id)
                                                                                        .LeftJoin<MovimentacaoItemTotalizacao, MovimentacaoItemIssqn>((moItemTot, moItemIssqn) => moItemTot.MovimentacaoItemIssqnId == moItemIssqn.Id)
                                                                                        .LeftJoin<MovimentacaoItemTotalizacao, MovimentacaoItemImpostoImp>((moItemTot, moItemImpostoImp) => moItemTot.MovimentacaoItemImpostoImpId == moItemImpostoImp.Id)
                                                                                        .LeftJoin<MovimentacaoItemTotalizacao, MovimentacaoItemIcms>((moItemTot, moItemIcms) => moItemTot.MovimentacaoItemIcmsId == moItemIcms.Id)
                                                                                        .LeftJoin<MovimentacaoItemTotalizacao, MovimentacaoItemIcmsUfDest>((moItemTot, moItemIcmsUfDest) => moItemTot.MovimentacaoItemIcmsUfDestId == moItemIcmsUfDest.Id)
                                                                                        .LeftJoin<MovimentacaoItem, MovimentacaoItemGrade>((mo, moItemGrade) => mo.Id == moItemGrade.MovimentacaoItemId)
                                                                                        .LeftJoin<MovimentacaoItem, MovimentacaoItemPessoa>((mo, moItemPessoa) => mo.Id == moItemPessoa.MovimentacaoItemId)
                                                                                        .LeftJoin<MovimentacaoItem, MovimentacaoItemSerial>((mo, moItemSerial) => mo.Id == moItemSerial.MovimentacaoItemId)
                                                                                        .LeftJoin<MovimentacaoItem, MovimentacaoItemLote>((mo, moItemLote) => mo.Id == moItemLote.MovimentacaoItemId)
                                                                                        .LeftJoin<MovimentacaoItem, MovimentacaoItemDecImp>((mo, moItemDecImp) => mo.Id == moItemDecImp.MovimentacaoItemId)
                                                                                        .LeftJoin<MovimentacaoItemDecImp, MovimentacaoItemDecImpAdicao>((moItemDecImp, moItemDecImpAd) => moItemDecImp.Id == moItemDecImpAd.MovimentacaoItemDecImpId)
                                                                                        .LeftJoin<MovimentacaoItem, MovimentacaoItemLmcCompra>((mo, moItemLmcCompra) => mo.Id == moItemLmcCompra.MovimentacaoItemId)
                                                                                        .LeftJoin<MovimentacaoItem, MovimentacaoItemLmcVenda>((mo, moItemLmcVenda) => mo.Id == moItemLmcVenda.MovimentacaoItemId)
                                                                                        .LeftJoin<MovimentacaoItemLmcVenda, Abastecimento>((moItemLmcVenda, abast) => moItemLmcVenda.AbastecimentoId == abast.Id)
                                                                                        .LeftJoin<MovimentacaoItem, Cfop>((mo, cfopItem) => mo.CfopId == cfopItem.Id);
        /// <summary>
        /// Filters on the parent MovimentacaoId, not on the item Id, so the bounds are the same
        /// movement ids passed to the header queries. (100, 200) returns every item of movements
        /// 100 through 200, both ends included, whatever the items' own ids are. No origin, Numero
        /// or reference conditions apply here, so items of movements that the header queries leave
        /// out are still returned.
        /// </summary>
        public static SqlSelect<MovimentacaoItem> MovimentacaoItem(int idInicial, int idFinal)
            => MovimentacaoBaseItem.Init().Where(new SqlFilter<MovimentacaoItem>(ImmutableList<ISqlFilterItem>.Empty)
                                                           .From<int>(x => x.MovimentacaoId, null).GreaterThanOrEqual(idInicial)
                                                           .And<int>(x => x.MovimentacaoId, null).LessThanOrEqual(idFinal));

        /// <summary>
        /// Each numbering row carries its nota fiscal numbering data when a
        /// MovimentacaoNumeracaoNotaFiscal row matches MovimentacaoNumeracaoNfId, and null columns
        /// otherwise.
        /// </summary>
        public static SqlSelect<MovimentacaoNumeracao> MovimentacaoNumeracao
            => new SqlSelect<MovimentacaoNumeracao>()
                       .LeftJoin<MovimentacaoNumeracao, MovimentacaoNumeracaoNotaFiscal>((mo, moNf) => mo.MovimentacaoNumeracaoNfId == moNf.Id);

        /// <summary>
        /// Client, patient and prescriber are each joined through their own foreign key on
        /// SaidaMedicamentoConsumidor, so any of them can be missing without dropping the row.
        /// </summary>
        public static SqlSelect<SaidaMedicamentoConsumidor> Receita
            => new SqlSelect<SaidaMedicamentoConsumidor>()
                       .LeftJoin<SaidaMedicamentoConsumidor, SaidaMedConsumidorCliente>((sa, saCliente) => sa.SaidaMedConsumidorClienteId == saCliente.Id)
                       .LeftJoin<SaidaMedicamentoConsumidor, SaidaMedConsumidorPaciente>((sa, saPaciente) => sa.SaidaMedConsumidorPacienteId == saPaciente.Id)
                       .LeftJoin<SaidaMedicamentoConsumidor, SaidaMedConsumidorPrescritor>((sa, saPrescritor) => sa.SaidaMedConsumidorPrescritorId == saPrescritor.Id);

        /// <summary>
        /// Medicines and authorizations are joined by FarmaciaSolicitacaoId, so a request with
        /// several medicines comes back as several rows. The later joins form a chain from
        /// authorization through confirmation, confirmed authorization, receipt, receipt
        /// confirmation and reversal to reversal confirmation, each matched on the previous step's
        /// Id. Because each step is a left join on that Id, a missing row at one step leaves that
        /// step and every later step null while the request row is kept. The seller and its
        /// FarmaciaUsuario are a separate branch, joined through FarmaciaSolicitacaoVendedorId.
        /// </summary>
        public static SqlSelect<FarmaciaSolicitacao> FarmaciaPopular
            => new SqlSelect<FarmaciaSolicitacao>()
                       .LeftJoin<FarmaciaSolicitacao, FarmaciaMedicamento>((fa, faMed) => fa.Id == faMed.FarmaciaSolicitacaoId)
                       .LeftJoin<FarmaciaSolicitacao, FarmaciaSolicitacaoVendedor>((fa, faSoliVend) => fa.FarmaciaSolicitacaoVendedorId == faSoliVend.Id)
                       .LeftJoin<FarmaciaSolicitacaoVendedor, FarmaciaUsuario>((faSoliVend, faUsu) => faSoliVend.FarmaciaUsuarioId == faUsu.Id)
                       .LeftJoin<FarmaciaSolicitacao, FarmaciaAutorizacao>((fa, faAut) => fa.Id == faAut.FarmaciaSolicitacaoId)
                       .LeftJoin<FarmaciaAutorizacao, FarmaciaConfirmacao>((faAut, faConf) => faAut.Id == faConf.FarmaciaAutorizacaoId)
                       .LeftJoin<FarmaciaConfirmacao, FarmaciaConfirmacaoAutorizacao>((faConf, faConfAut) => faConf.Id == faConfAut.FarmaciaConfirmacaoId)
                       .LeftJoin<FarmaciaConfirmacaoAutorizacao, FarmaciaRecebimento>((faConfAut, faRec) => faConfAut.Id == faRec.FarmConfirmacaoAutorizacaoId)
                       .LeftJoin<FarmaciaRecebimento, FarmaciaConfirmacaoRecebimento>((faRec, faConfRec) => faRec.Id == faConfRec.FarmaciaRecebimentoId)
                       .LeftJoin<FarmaciaConfirmacaoRecebimento, FarmaciaEstorno>((faConfRec, faEst) => faConfRec.Id == faEst.FarmConfirmacaoRecebimentoId)
                       .LeftJoin<FarmaciaEstorno, FarmaciaConfirmacaoEstorno>((faEst, faConfEst) => faEst.Id == faConfEst.FarmaciaEstornoId);
    }
}
