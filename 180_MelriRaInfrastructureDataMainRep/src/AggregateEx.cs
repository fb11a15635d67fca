using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public static partial class AggregateEx
    {
        /// <summary>
        /// Foreign field of every join except the TabelaPreco and Promocao ones: the joined
        /// collection is matched on its _id against the current document's ...Referencia field. The
        /// TabelaPreco and Promocao joins match on Ativo instead.
        /// </summary>
        private const string id = "_id";
        /// <summary>
        /// Same joins as AggregateProdutoServicoEmpresa up to the municipal tax and its ISS fiscal
        /// operation, with no state or IbsCbs stages and no regrouping, and the result is typed as
        /// ProdutoServicoEmpresa. prefixo is put before every path exactly as given, so an embedded
        /// document needs a trailing dot. With "Item." the first join reads
        /// Item.ProdutoServicoReferencia and writes Item.ProdutoServico, while the default "" works
        /// on the document root.
        /// </summary>
        public static IAggregateFluent<ProdutoServicoEmpresa> AggregateProdutoServicoEmpresa32<T>(this IAggregateFluent<T> aggregate, FilterDefinition<ProdutoServicoEmpresa> filter, string prefixo = "", string identificadorItem = "", string identificadorObjeto = "") 
        {
            // Used by the optional joins. With PreserveNullAndEmptyArrays, a document whose lookup
            // found nothing (an empty array) or lacks the field is kept with that field removed,
            // instead of being dropped as the plain Unwind calls do.
            var aggregateUnwindOptions = new AggregateUnwindOptions<ProdutoServicoEmpresa>() { PreserveNullAndEmptyArrays = true };

            // The ISS fiscal operation join reads this collection, so its name is resolved once.
            var surrogateOfCollectionName = CollectionName<OperacaoFiscal>();
            var sufOpeFi = "OperacaoFiscal";
            // Suffixes added to a tax subdocument path: the reference is read from
            // <path>.OperacaoFiscalReferencia and the joined document is written to
            // <path>.OperacaoFiscal, for example TributacaoMunicipal.Iss.OperacaoFiscal.
            var sufixoOperacaoFiscal = $".{sufOpeFi}";
            var sufixoOperacaoFiscalReferencia = $".{sufOpeFi}Referencia";

            BsonDocument let;

            let = new BsonDocument();
            let.Add("prod_id", $"${prefixo}_id");
            let.Add("trib_id", $"${prefixo}TributacaoEstadual.Id");

            if (!string.IsNullOrWhiteSpace(identificadorItem))
            {
                let.Add("identificadorItem", $"${identificadorItem}");
            }

            if (!string.IsNullOrWhiteSpace(identificadorObjeto))
            {
                let.Add("identificadorObjeto", $"${identificadorObjeto}");
            }

            // ProdutoServico, Preco, TributacaoFederal and its PisCofins and Ipi parts are unwound
            // without options, so a document whose reference matches nothing leaves the pipeline.
            // Stock, printer, subgroup and municipal tax are optional. Match(filter) runs after
            // the product, stock and printer joins, so the filter can test their fields, and
            // before the price and tax joins, so rejected documents skip that work. TabelaPreco
            // and Promocao are joined where their Ativo equals the product's Ativo value; they are
            // not unwound and stay arrays, as does Preco.Estoque.
            return aggregate
                .Lookup(CollectionName<ProdutoServico>(), $@"{prefixo}ProdutoServicoReferencia", id, $@"{prefixo}ProdutoServico")
                .Unwind($@"{prefixo}ProdutoServico")

                // ProdutoServico
                .Lookup(CollectionName<Estoque>(), $@"{prefixo}EstoqueReferencia", id, $@"{prefixo}Estoque")
                .Unwind($@"{prefixo}Estoque", aggregateUnwindOptions)
                // Estoques
                .Lookup(CollectionName<Impressora>(), $@"{prefixo}ImpressoraReferencia", id, $@"{prefixo}Impressora")
                .Unwind($@"{prefixo}Impressora", aggregateUnwindOptions)
                // Impressoras
                .Lookup(CollectionName<SubGrupo>(), $@"{prefixo}ProdutoServico.SubGrupoReferencia", id, $@"{prefixo}SubGrupo")
                .Unwind($@"{prefixo}ProdutoServico.SubGrupo", aggregateUnwindOptions)
                .Match(filter)
                // Grupos
                .Lookup(CollectionName<Preco>(), $@"{prefixo}PrecoReferencia", id, $@"{prefixo}Preco")
                .Unwind($@"{prefixo}Preco")
                    .Lookup(CollectionName<Estoque>(), $@"{prefixo}EstoqueReferencia", id, $@"{prefixo}Preco.Estoque")
                    .Lookup(CollectionName<TabelaPreco>(), $@"{prefixo}ProdutoServico.Ativo", "Ativo", $@"{prefixo}Preco.TabelaPreco")
                    .Lookup(CollectionName<Promocao>(), $@"{prefixo}ProdutoServico.Ativo", "Ativo", $@"{prefixo}Preco.Promocao")
                // Precos
                .Lookup(CollectionName<TributacaoFederal>(), $@"{prefixo}TributacaoFederalReferencia", id, $@"{prefixo}TributacaoFederal")
                .Unwind($@"{prefixo}TributacaoFederal")
                    .Lookup(CollectionName<TributacaoPISCOFINS>(), $@"{prefixo}TributacaoFederal.TributacaoPisCofinsReferencia", id, $@"{prefixo}TributacaoFederal.TributacaoPisCofins")
                    .Unwind($@"{prefixo}TributacaoFederal.TributacaoPisCofins")
                    .Lookup(CollectionName<TributacaoIPI>(), $@"{prefixo}TributacaoFederal.TributacaoIpiReferencia", id, $@"{prefixo}TributacaoFederal.TributacaoIpi")
                    .Unwind($@"{prefixo}TributacaoFederal.TributacaoIpi")
                // TributacoesFederal
                .Lookup(CollectionName<TributacaoMunicipal>(), $@"{prefixo}TributacaoMunicipalReferencia", id, $@"{prefixo}TributacaoMunicipal")
                .Unwind($@"{prefixo}TributacaoMunicipal", aggregateUnwindOptions)
                    .Lookup(surrogateOfCollectionName, $@"{prefixo}TributacaoMunicipal.Iss"+ sufixoOperacaoFiscalReferencia, id, $@"{prefixo}TributacaoMunicipal.Iss" + sufixoOperacaoFiscal)
                    .Unwind($@"{prefixo}TributacaoMunicipal.Iss" + sufixoOperacaoFiscal, aggregateUnwindOptions)
                ;
        }

        /// <summary>
        /// Full expansion: the joins of AggregateProdutoServicoEmpresa32 plus the state tax and the
        /// IbsCbs tax. Each of these has its UfsTributacao list unwound so that every list entry
        /// can have its eight taxpayer categories joined to a fiscal operation, and the copies are
        /// then regrouped. The output is BsonDocument because the regrouped shape is built with raw
        /// stages. identificadorItem and identificadorObjeto are field paths given without $. When
        /// non-blank they join the grouping key, so documents with the same product and state tax
        /// but different values in those fields stay apart.
        /// </summary>
        public static IAggregateFluent<BsonDocument> AggregateProdutoServicoEmpresa<T>(this IAggregateFluent<T> aggregate, FilterDefinition<ProdutoServicoEmpresa> filter,
            string prefixo = "", string identificadorItem = "", string identificadorObjeto = "")
        {
            var aggregateUnwindOptions = new AggregateUnwindOptions<ProdutoServicoEmpresa>() { PreserveNullAndEmptyArrays = true };

            // Every fiscal operation join in this method, ISS and all sixteen category joins,
            // reads this one collection.
            var surrogateOfCollectionName = CollectionName<OperacaoFiscal>();
            // Paths of the per-state lists after their parent documents are joined. They carry
            // prefixo, so with prefixo "" the first one is TributacaoEstadual.UfsTributacao.
            var sufixoUfTributacao = $"{prefixo}TributacaoEstadual.UfsTributacao";
            var sufixoUfTributacaoIbsCbs = $"{prefixo}TributacaoIbsCbs.UfsTributacao";
            var sufOpeFi = "OperacaoFiscal";
            var sufixoOperacaoFiscal = $".{sufOpeFi}";
            var sufixoOperacaoFiscalReferencia = $".{sufOpeFi}Referencia";
            // One path per taxpayer category inside a UfsTributacao entry. Each is joined to a
            // fiscal operation and unwound with preserve options. A category absent from the entry
            // can be left as an empty document, because the lookup creates the path to hold its
            // result and the unwind then removes the empty result. The $addFields stage runs every
            // path through GetCondBsonDocument so that such {} values become null before the
            // regrouping.
            var nc = $@"{sufixoUfTributacao}.NaoContribuinte";
            var c = $@"{sufixoUfTributacao}.Contribuinte";
            var i = $@"{sufixoUfTributacao}.Industria";
            var isn = $@"{sufixoUfTributacao}.IndustriaSimplesNacional";
            var p = $@"{sufixoUfTributacao}.Publico";
            var scn = $@"{sufixoUfTributacao}.ContribuinteSimplesNacional";
            var pf = $@"{sufixoUfTributacao}.ProdutorRuralPessoaFisica";
            var pj = $@"{sufixoUfTributacao}.ProdutorRuralPessoaJuridica";
            // IbsCbs counterparts of the eight category paths above, in the same order, under
            // TributacaoIbsCbs.UfsTributacao.
            var ncibsCbs = $@"{sufixoUfTributacaoIbsCbs}.NaoContribuinte";
            var cibsCbs = $@"{sufixoUfTributacaoIbsCbs}.Contribuinte";
            var iibsCbs = $@"{sufixoUfTributacaoIbsCbs}.Industria";
            var isnibsCbs = $@"{sufixoUfTributacaoIbsCbs}.IndustriaSimplesNacional";
            var pibsCbs = $@"{sufixoUfTributacaoIbsCbs}.Publico";
            var scnibsCbs = $@"{sufixoUfTributacaoIbsCbs}.ContribuinteSimplesNacional";
            var pfibsCbs = $@"{sufixoUfTributacaoIbsCbs}.ProdutorRuralPessoaFisica";
            var pjibsCbs = $@"{sufixoUfTributacaoIbsCbs}.ProdutorRuralPessoaJuridica";
            // Grouping key for the closing $group. After the unwinds, one input document has
            // become one copy per combination of list entries. Grouping on prod_id and trib_id
            // folds those copies back together. $addToSet collects the distinct enriched entries
            // of each list, so 6 copies made from 3 and 2 entries give lists of 3 and 2. $last
            // keeps one whole copy as item, $addFields writes the two lists back over its single
            // unwound entries, and ReplaceRoot returns that item.
            BsonDocument let;
            let = new BsonDocument();
            // A $ before a path makes it a field reference; with prefixo "Item." the key reads
            // $Item._id.
            let.Add("prod_id", $"${prefixo}_id");
            let.Add("trib_id", $"${prefixo}TributacaoEstadual.Id");

            // Only non-blank identifiers join the key, each turned into a field reference by
            // putting $ in front, so "Numero" becomes "$Numero".
            if (!string.IsNullOrWhiteSpace(identificadorItem))
            {
                let.Add("identificadorItem", $"${identificadorItem}");
            }

            if (!string.IsNullOrWhiteSpace(identificadorObjeto))
            {
                let.Add("identificadorObjeto", $"${identificadorObjeto}");
            }

            // Up to the municipal tax, the stages match AggregateProdutoServicoEmpresa32. The
            // state and IbsCbs joins are optional, and each of their UfsTributacao lists is
            // unwound into one document per entry. Unwinding both lists multiplies the documents:
            // 3 state entries and 2 IbsCbs entries give 6 documents. All eight category lookups
            // run before the eight unwinds. Each pair reads one category's reference and writes
            // only that category's path, so the order among them does not change the result.
            return aggregate
                .Lookup(CollectionName<ProdutoServico>(), $@"{prefixo}ProdutoServicoReferencia", id, $@"{prefixo}ProdutoServico")
                .Unwind($@"{prefixo}ProdutoServico")

                // ProdutoServico
                .Lookup(CollectionName<Estoque>(), $@"{prefixo}EstoqueReferencia", id, $@"{prefixo}Estoque")
                .Unwind($@"{prefixo}Estoque", aggregateUnwindOptions)
                // Estoques
                .Lookup(CollectionName<Impressora>(), $@"{prefixo}ImpressoraReferencia", id, $@"{prefixo}Impressora")
                .Unwind($@"{prefixo}Impressora", aggregateUnwindOptions)
                // Impressoras
                .Lookup(CollectionName<SubGrupo>(), $@"{prefixo}ProdutoServico.SubGrupoReferencia", id, $@"{prefixo}SubGrupo")
                .Unwind($@"{prefixo}ProdutoServico.SubGrupo", aggregateUnwindOptions)
                .Match(filter)
                // Grupos
                .Lookup(CollectionName<Preco>(), $@"{prefixo}PrecoReferencia", id, $@"{prefixo}Preco")
                .Unwind($@"{prefixo}Preco")
                    .Lookup(CollectionName<Estoque>(), $@"{prefixo}EstoqueReferencia", id, $@"{prefixo}Preco.Estoque")
                    .Lookup(CollectionName<TabelaPreco>(), $@"{prefixo}ProdutoServico.Ativo", "Ativo", $@"{prefixo}Preco.TabelaPreco")
                    .Lookup(CollectionName<Promocao>(), $@"{prefixo}ProdutoServico.Ativo", "Ativo", $@"{prefixo}Preco.Promocao")
                // Precos
                .Lookup(CollectionName<TributacaoFederal>(), $@"{prefixo}TributacaoFederalReferencia", id, $@"{prefixo}TributacaoFederal")
                .Unwind($@"{prefixo}TributacaoFederal")
                    .Lookup(CollectionName<TributacaoPISCOFINS>(), $@"{prefixo}TributacaoFederal.TributacaoPisCofinsReferencia", id, $@"{prefixo}TributacaoFederal.TributacaoPisCofins")
                    .Unwind($@"{prefixo}TributacaoFederal.TributacaoPisCofins")
                    .Lookup(CollectionName<TributacaoIPI>(), $@"{prefixo}TributacaoFederal.TributacaoIpiReferencia", id, $@"{prefixo}TributacaoFederal.TributacaoIpi")
                    .Unwind($@"{prefixo}TributacaoFederal.TributacaoIpi")
                // TributacoesFederal
                .Lookup(CollectionName<TributacaoMunicipal>(), $@"{prefixo}TributacaoMunicipalReferencia", id, $@"{prefixo}TributacaoMunicipal")
                .Unwind($@"{prefixo}TributacaoMunicipal", aggregateUnwindOptions)
                    .Lookup(surrogateOfCollectionName, $"{prefixo}TributacaoMunicipal.Iss"+ sufixoOperacaoFiscalReferencia, id, $"{prefixo}TributacaoMunicipal.Iss" + sufixoOperacaoFiscal)
                    .Unwind($"{prefixo}TributacaoMunicipal.Iss" + sufixoOperacaoFiscal, aggregateUnwindOptions)
                // TributacoesMunicipal
                .Lookup(CollectionName<TributacaoEstadual>(), $@"{prefixo}TributacaoEstadualReferencia", id, $@"{prefixo}TributacaoEstadual")
                .Unwind($@"{prefixo}TributacaoEstadual", aggregateUnwindOptions)
                    .Unwind(sufixoUfTributacao, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, nc + sufixoOperacaoFiscalReferencia, id, nc + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, c + sufixoOperacaoFiscalReferencia, id, c + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, i + sufixoOperacaoFiscalReferencia, id, i + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, isn + sufixoOperacaoFiscalReferencia, id, isn + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, p + sufixoOperacaoFiscalReferencia, id, p + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, scn + sufixoOperacaoFiscalReferencia, id, scn + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, pf + sufixoOperacaoFiscalReferencia, id, pf + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, pj + sufixoOperacaoFiscalReferencia, id, pj + sufixoOperacaoFiscal)
                        .Unwind(nc + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(c + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(i + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(isn + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(p + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(scn + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(pf + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(pj + sufixoOperacaoFiscal, aggregateUnwindOptions)
                // TributacoesEstadual
                .Lookup(CollectionName<TributacaoIbsCbs>(), $"{prefixo}TributacaoIbsCbsReferencia", id, $@"{prefixo}TributacaoIbsCbs")
                .Unwind($@"{prefixo}TributacaoIbsCbs", aggregateUnwindOptions)
                    .Unwind(sufixoUfTributacaoIbsCbs, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, ncibsCbs + sufixoOperacaoFiscalReferencia, id, ncibsCbs + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, cibsCbs + sufixoOperacaoFiscalReferencia, id, cibsCbs + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, iibsCbs + sufixoOperacaoFiscalReferencia, id, iibsCbs + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, isnibsCbs + sufixoOperacaoFiscalReferencia, id, isnibsCbs + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, pibsCbs + sufixoOperacaoFiscalReferencia, id, pibsCbs + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, scnibsCbs + sufixoOperacaoFiscalReferencia, id, scnibsCbs + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, pfibsCbs + sufixoOperacaoFiscalReferencia, id, pfibsCbs + sufixoOperacaoFiscal)
                        .Lookup(surrogateOfCollectionName, pjibsCbs + sufixoOperacaoFiscalReferencia, id, pjibsCbs + sufixoOperacaoFiscal)
                        .Unwind(ncibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(cibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(iibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(isnibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(pibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(scnibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(pfibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Unwind(pjibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                // TributacoesReformaTributaria
                .AppendStage<BsonDocument>(new BsonDocument("$addFields", new BsonDocument()
                {
                    { nc,GetCondBsonDocument(nc)},
                    { c,GetCondBsonDocument(c)},
                    { i,GetCondBsonDocument(i)},
                    { isn,GetCondBsonDocument(isn)},
                    { p,GetCondBsonDocument(p)},
                    { scn,GetCondBsonDocument(scn)},
                    { pf,GetCondBsonDocument(pf)},
                    { pj,GetCondBsonDocument(pj)},
                    { ncibsCbs,GetCondBsonDocument(ncibsCbs)},
                    { cibsCbs,GetCondBsonDocument(cibsCbs)},
                    { iibsCbs,GetCondBsonDocument(iibsCbs)},
                    { isnibsCbs,GetCondBsonDocument(isnibsCbs)},
                    { pibsCbs,GetCondBsonDocument(pibsCbs)},
                    { scnibsCbs,GetCondBsonDocument(scnibsCbs)},
                    { pfibsCbs,GetCondBsonDocument(pfibsCbs)},
                    { pjibsCbs,GetCondBsonDocument(pjibsCbs)},
                }))
                .Group(new BsonDocument
                {
                    { "_id", let},
                    { "lista" , new BsonDocument
                    {
                        {"$addToSet",$"${sufixoUfTributacao}"}
                    }},
                    { "lista2" , new BsonDocument
                    {
                        {"$addToSet",$"${sufixoUfTributacaoIbsCbs}"}
                    }},
                    { "item" , new BsonDocument
                    {
                        {"$last","$$ROOT"}
                    }}
                })
                .AppendStage<BsonDocument>(new BsonDocument
                {
                    { "$addFields" ,
                        new BsonDocument
                        {
                            {$"item.{sufixoUfTributacao}", "$lista" },
                            {$"item.{sufixoUfTributacaoIbsCbs}", "$lista2" },
                        }
                    }
                })
                .ReplaceRoot<BsonDocument>($"$item");
        }

        /// <summary>
        /// Lighter expansion that joins only the product (required) and its stock (optional),
        /// applies filter, then keeps one document per key. The key has prod_id and any non-blank
        /// identifiers but no trib_id. $last keeps the final document of each group in input order,
        /// and ReplaceRoot returns it unchanged.
        /// </summary>
        public static IAggregateFluent<BsonDocument> AggregateProdutoServicoEmpresaApenasEstoque<T>(this IAggregateFluent<T> aggregate, FilterDefinition<ProdutoServicoEmpresa> filter, 
            string prefixo = "", string identificadorItem = "", string identificadorObjeto = "")
        {
            var aggregateUnwindOptions = new AggregateUnwindOptions<ProdutoServicoEmpresa>() { PreserveNullAndEmptyArrays = true };

            BsonDocument let;

            let = new BsonDocument();
            // With prefixo "" this groups on $_id, so input documents sharing the same _id and
            // identifier values collapse into one.
            let.Add("prod_id", $"${prefixo}_id");
            if (!string.IsNullOrWhiteSpace(identificadorItem))
            {
                let.Add("identificadorItem", $"${identificadorItem}");
            }

            if (!string.IsNullOrWhiteSpace(identificadorObjeto))
            {
                let.Add("identificadorObjeto", $"${identificadorObjeto}");
            }

            // Match follows the stock join, so filter can test Estoque fields. A document whose
            // ProdutoServicoReferencia matches nothing is dropped by the plain unwind before the
            // filter runs.
            return aggregate
                .Lookup(CollectionName<ProdutoServico>(), $@"{prefixo}ProdutoServicoReferencia", id, $@"{prefixo}ProdutoServico")
                .Unwind($@"{prefixo}ProdutoServico")

                // ProdutoServico
                .Lookup(CollectionName<Estoque>(), $@"{prefixo}EstoqueReferencia", id, $@"{prefixo}Estoque")
                .Unwind($@"{prefixo}Estoque", aggregateUnwindOptions)
                .Match(filter)
                // Estoques
                .Group(new BsonDocument
                {
                    { "_id", let},
                    { "item" , new BsonDocument
                    {
                        {"$last","$$ROOT"}
                    }}
                })
                .ReplaceRoot<BsonDocument>($"$item");
        }

        /// <summary>
        /// Starts a pipeline on the collection and applies filter before any join, so only matching
        /// documents are expanded. filterAtivo runs right after the product join and can test
        /// ProdutoServico fields; when it is null, the empty filter is used, which matches
        /// everything. The remaining joins follow AggregateProdutoServicoEmpresa32 with root-level
        /// paths, but here the product unwind keeps documents whose product is not found.
        /// </summary>
        public static IAggregateFluent<ProdutoServicoEmpresa> AggregateComFiltroProdutoServicoEmpresa32(this IMongoCollection<ProdutoServicoEmpresa> collection, FilterDefinition<ProdutoServicoEmpresa> filter, FilterDefinition<ProdutoServicoEmpresa> filterAtivo = null)
        {
            var aggregateUnwindOptions = new AggregateUnwindOptions<ProdutoServicoEmpresa>() { PreserveNullAndEmptyArrays = true };

            var surrogateOfCollectionName = CollectionName<OperacaoFiscal>();
            var sufOpeFi = "OperacaoFiscal";
            var sufixoOperacaoFiscal = $".{sufOpeFi}";
            var sufixoOperacaoFiscalReferencia = $".{sufOpeFi}Referencia";

            // Preco, TributacaoFederal, PisCofins and Ipi are still unwound without options, so a
            // document missing any of them is dropped even after it passed both filters.
            return collection
                .Aggregate()
                .Match(filter)
                .Lookup(CollectionName<ProdutoServico>(), @"ProdutoServicoReferencia", id, @"ProdutoServico")
                .Unwind(@"ProdutoServico", aggregateUnwindOptions)
                .Match(filterAtivo ?? FilterDefinition<ProdutoServicoEmpresa>.Empty)
                // ProdutoServico
                .Lookup(CollectionName<Estoque>(), @"EstoqueReferencia", id, @"Estoque")
                .Unwind(@"Estoque", aggregateUnwindOptions)
                // Estoques
                .Lookup(CollectionName<Impressora>(), @"ImpressoraReferencia", id, @"Impressora")
                .Unwind(@"Impressora", aggregateUnwindOptions)
                // Impressoras
                .Lookup(CollectionName<SubGrupo>(), @"ProdutoServico.SubGrupoReferencia", id, @"ProdutoServico.SubGrupo")
                .Unwind(@"ProdutoServico.SubGrupo", aggregateUnwindOptions)
                // Grupos
                .Lookup(CollectionName<Preco>(), @"PrecoReferencia", id, @"Preco")
                .Unwind(@"Preco")
                    .Lookup(CollectionName<Estoque>(), @"EstoqueReferencia", id, @"Preco.Estoque")
                    .Lookup(CollectionName<TabelaPreco>(), @"ProdutoServico.Ativo", "Ativo", @"Preco.TabelaPreco")
                    .Lookup(CollectionName<Promocao>(), @"ProdutoServico.Ativo", "Ativo", @"Preco.Promocao")
                // Precos
                .Lookup(CollectionName<TributacaoFederal>(), @"TributacaoFederalReferencia", id, @"TributacaoFederal")
                .Unwind(@"TributacaoFederal")
                    .Lookup(CollectionName<TributacaoPISCOFINS>(), @"TributacaoFederal.TributacaoPisCofinsReferencia", id, @"TributacaoFederal.TributacaoPisCofins")
                    .Unwind(@"TributacaoFederal.TributacaoPisCofins")
                    .Lookup(CollectionName<TributacaoIPI>(), @"TributacaoFederal.TributacaoIpiReferencia", id, @"TributacaoFederal.TributacaoIpi")
                    .Unwind(@"TributacaoFederal.TributacaoIpi")
                // TributacoesFederal
                .Lookup(CollectionName<TributacaoMunicipal>(), @"TributacaoMunicipalReferencia", id, @"TributacaoMunicipal")
                .Unwind(@"TributacaoMunicipal", aggregateUnwindOptions)
                    .Lookup(surrogateOfCollectionName, @"TributacaoMunicipal.Iss"+ sufixoOperacaoFiscalReferencia, id, @"TributacaoMunicipal.Iss" + sufixoOperacaoFiscal)
                    .Unwind(@"TributacaoMunicipal.Iss" + sufixoOperacaoFiscal, aggregateUnwindOptions)
                // TributacoesMunicipal
            ;
        }

        /// <summary>
        /// Collection-rooted counterpart of AggregateProdutoServicoEmpresa. filter is applied first
        /// and filterAtivo after the product join, followed by the same state and IbsCbs expansion
        /// and regrouping, with root-level paths and a fixed key of prod_id and trib_id.
        /// </summary>
        public static IAggregateFluent<BsonDocument> AggregateComFiltroProdutoServicoEmpresa(this IMongoCollection<ProdutoServicoEmpresa> collection, FilterDefinition<ProdutoServicoEmpresa> filter, FilterDefinition<ProdutoServicoEmpresa> filterAtivo = null)
        {
            var aggregateUnwindOptions = new AggregateUnwindOptions<ProdutoServicoEmpresa>() { PreserveNullAndEmptyArrays = true };

            var surrogateOfCollectionName = CollectionName<OperacaoFiscal>();
            var sufOpeFi = "OperacaoFiscal";
            var sufixoOperacaoFiscal = $".{sufOpeFi}";
            var sufixoOperacaoFiscalReferencia = $".{sufOpeFi}Referencia";
            // Root-level list paths, since this pipeline takes no prefixo.
            var sufixoUfTributacao = "TributacaoEstadual.UfsTributacao";
            var sufixoUfTributacaoIbsCbs = "TributacaoIbsCbs.UfsTributacao";
            var nc = $@"{sufixoUfTributacao}.NaoContribuinte";
            var c = $@"{sufixoUfTributacao}.Contribuinte";
            var i = $@"{sufixoUfTributacao}.Industria";
            var isn = $@"{sufixoUfTributacao}.IndustriaSimplesNacional";
            var p = $@"{sufixoUfTributacao}.Publico";
            var scn = $@"{sufixoUfTributacao}.ContribuinteSimplesNacional";
            var pf = $@"{sufixoUfTributacao}.ProdutorRuralPessoaFisica";
            var pj = $@"{sufixoUfTributacao}.ProdutorRuralPessoaJuridica";
            var ncibsCbs = $@"{sufixoUfTributacaoIbsCbs}.NaoContribuinte";
            var cibsCbs = $@"{sufixoUfTributacaoIbsCbs}.Contribuinte";
            var iibsCbs = $@"{sufixoUfTributacaoIbsCbs}.Industria";
            var isnibsCbs = $@"{sufixoUfTributacaoIbsCbs}.IndustriaSimplesNacional";
            var pibsCbs = $@"{sufixoUfTributacaoIbsCbs}.Publico";
            var scnibsCbs = $@"{sufixoUfTributacaoIbsCbs}.ContribuinteSimplesNacional";
            var pfibsCbs = $@"{sufixoUfTributacaoIbsCbs}.ProdutorRuralPessoaFisica";
            var pjibsCbs = $@"{sufixoUfTributacaoIbsCbs}.ProdutorRuralPessoaJuridica";
            // AllowDiskUse lets the server write stages such as the $group to temporary disk
            // storage when they exceed its memory limit, which matters once the two list unwinds
            // multiply the documents. Here each category lookup is followed at once by its unwind.
            // The result matches the lookup-all-then-unwind order of
            // AggregateProdutoServicoEmpresa, because each pair touches only its own path.
            return collection
                .Aggregate(new AggregateOptions { AllowDiskUse = true})
                .Match(filter)
                .Lookup(CollectionName<ProdutoServico>(), @"ProdutoServicoReferencia", id, @"ProdutoServico")
                .Unwind(@"ProdutoServico", aggregateUnwindOptions)
                .Match(filterAtivo ?? FilterDefinition<ProdutoServicoEmpresa>.Empty)
                // ProdutoServico
                .Lookup(CollectionName<Estoque>(), @"EstoqueReferencia", id, @"Estoque")
                .Unwind(@"Estoque", aggregateUnwindOptions)
                // Estoques
                .Lookup(CollectionName<Impressora>(), @"ImpressoraReferencia", id, @"Impressora")
                .Unwind(@"Impressora", aggregateUnwindOptions)
                // Impressoras
                .Lookup(CollectionName<SubGrupo>(), @"ProdutoServico.SubGrupoReferencia", id, @"ProdutoServico.SubGrupo")
                .Unwind(@"ProdutoServico.SubGrupo", aggregateUnwindOptions)
                // Grupos
                .Lookup(CollectionName<Preco>(), @"PrecoReferencia", id, @"Preco")
                .Unwind(@"Preco")
                    .Lookup(CollectionName<Estoque>(), @"EstoqueReferencia", id, @"Preco.Estoque")
                    .Lookup(CollectionName<TabelaPreco>(), @"ProdutoServico.Ativo", "Ativo", @"Preco.TabelaPreco")
                    .Lookup(CollectionName<Promocao>(), @"ProdutoServico.Ativo", "Ativo", @"Preco.Promocao")
                // Precos
                .Lookup(CollectionName<TributacaoFederal>(), @"TributacaoFederalReferencia", id, @"TributacaoFederal")
                .Unwind(@"TributacaoFederal")
                    .Lookup(CollectionName<TributacaoPISCOFINS>(), @"TributacaoFederal.TributacaoPisCofinsReferencia", id, @"TributacaoFederal.TributacaoPisCofins")
                    .Unwind(@"TributacaoFederal.TributacaoPisCofins")
                    .Lookup(CollectionName<TributacaoIPI>(), @"TributacaoFederal.TributacaoIpiReferencia", id, @"TributacaoFederal.TributacaoIpi")
                    .Unwind(@"TributacaoFederal.TributacaoIpi")
                // TributacoesFederal
                .Lookup(CollectionName<TributacaoMunicipal>(), @"TributacaoMunicipalReferencia", id, @"TributacaoMunicipal")
                .Unwind(@"TributacaoMunicipal", aggregateUnwindOptions)
                    .Lookup(surrogateOfCollectionName, @"TributacaoMunicipal.Iss"+ sufixoOperacaoFiscalReferencia, id, @"TributacaoMunicipal.Iss" + sufixoOperacaoFiscal)
                    .Unwind(@"TributacaoMunicipal.Iss" + sufixoOperacaoFiscal, aggregateUnwindOptions)
                // TributacoesMunicipal
                .Lookup(CollectionName<TributacaoEstadual>(), @"TributacaoEstadualReferencia", id, @"TributacaoEstadual")
                .Unwind(@"TributacaoEstadual", aggregateUnwindOptions)
                    .Unwind(sufixoUfTributacao, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, nc + sufixoOperacaoFiscalReferencia, id, nc + sufixoOperacaoFiscal)
                        .Unwind(nc + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, c + sufixoOperacaoFiscalReferencia, id, c + sufixoOperacaoFiscal)
                        .Unwind(c + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, i + sufixoOperacaoFiscalReferencia, id, i + sufixoOperacaoFiscal)
                        .Unwind(i + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, isn + sufixoOperacaoFiscalReferencia, id, isn + sufixoOperacaoFiscal)
                        .Unwind(isn + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, p + sufixoOperacaoFiscalReferencia, id, p + sufixoOperacaoFiscal)
                        .Unwind(p + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, scn + sufixoOperacaoFiscalReferencia, id, scn + sufixoOperacaoFiscal)
                        .Unwind(scn + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, pf + sufixoOperacaoFiscalReferencia, id, pf + sufixoOperacaoFiscal)
                        .Unwind(pf + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, pj + sufixoOperacaoFiscalReferencia, id, pj + sufixoOperacaoFiscal)
                        .Unwind(pj + sufixoOperacaoFiscal, aggregateUnwindOptions)
                // TributacoesEstadual
                .Lookup(CollectionName<TributacaoIbsCbs>(), @"TributacaoIbsCbsReferencia", id, @"TributacaoIbsCbs")
                .Unwind(@"TributacaoIbsCbs", aggregateUnwindOptions)
                    .Unwind(sufixoUfTributacaoIbsCbs, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, ncibsCbs + sufixoOperacaoFiscalReferencia, id, ncibsCbs + sufixoOperacaoFiscal)
                        .Unwind(ncibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, cibsCbs + sufixoOperacaoFiscalReferencia, id, cibsCbs + sufixoOperacaoFiscal)
                        .Unwind(cibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, iibsCbs + sufixoOperacaoFiscalReferencia, id, iibsCbs + sufixoOperacaoFiscal)
                        .Unwind(iibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, isnibsCbs + sufixoOperacaoFiscalReferencia, id, isnibsCbs + sufixoOperacaoFiscal)
                        .Unwind(isnibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, pibsCbs + sufixoOperacaoFiscalReferencia, id, pibsCbs + sufixoOperacaoFiscal)
                        .Unwind(pibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, scnibsCbs + sufixoOperacaoFiscalReferencia, id, scnibsCbs + sufixoOperacaoFiscal)
                        .Unwind(scnibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, pfibsCbs + sufixoOperacaoFiscalReferencia, id, pfibsCbs + sufixoOperacaoFiscal)
                        .Unwind(pfibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                        .Lookup(surrogateOfCollectionName, pjibsCbs + sufixoOperacaoFiscalReferencia, id, pjibsCbs + sufixoOperacaoFiscal)
                        .Unwind(pjibsCbs + sufixoOperacaoFiscal, aggregateUnwindOptions)
                // TributacoesReformaTributaria
                .AppendStage<BsonDocument>(new BsonDocument("$addFields", new BsonDocument()
                {
                    { nc,GetCondBsonDocument(nc)},
                    { c,GetCondBsonDocument(c)},
                    { i,GetCondBsonDocument(i)},
                    { isn,GetCondBsonDocument(isn)},
                    { p,GetCondBsonDocument(p)},
                    { scn,GetCondBsonDocument(scn)},
                    { pf,GetCondBsonDocument(pf)},
                    { pj,GetCondBsonDocument(pj)},
                    { ncibsCbs,GetCondBsonDocument(ncibsCbs)},
                    { cibsCbs,GetCondBsonDocument(cibsCbs)},
                    { iibsCbs,GetCondBsonDocument(iibsCbs)},
                    { isnibsCbs,GetCondBsonDocument(isnibsCbs)},
                    { pibsCbs,GetCondBsonDocument(pibsCbs)},
                    { scnibsCbs,GetCondBsonDocument(scnibsCbs)},
                    { pfibsCbs,GetCondBsonDocument(pfibsCbs)},
                    { pjibsCbs,GetCondBsonDocument(pjibsCbs)},
                }))
                .Group(new BsonDocument
                {
                    { "_id", new BsonDocument{
                        {"prod_id", "$_id" },
                        {"trib_id", "$TributacaoEstadual.Id" } }},
                    { "lista" , new BsonDocument
                    {
                        {"$addToSet",$"${sufixoUfTributacao}"}
                    }},
                    { "lista2" , new BsonDocument
                    {
                        {"$addToSet",$"${sufixoUfTributacaoIbsCbs}"}
                    }},
                    { "item" , new BsonDocument
                    {
                        {"$last","$$ROOT"}
                    }}
                })
                .AppendStage<BsonDocument>(new BsonDocument
                {
                    { "$addFields" ,
                        new BsonDocument
                        {
                            {$"item.{sufixoUfTributacao}", "$lista" },
                            {$"item.{sufixoUfTributacaoIbsCbs}", "$lista2" },
                        }
                    }
                })
                .ReplaceRoot<BsonDocument>($"$item");
        }

        /// <summary>
        /// Returns one page of documents ordered by Id, each joined to its product and price (both
        /// required) and its stock (optional). Paging comes before the joins, so only the page's
        /// documents are looked up. Because the required unwinds drop documents whose reference
        /// matches nothing, a page can hold fewer than tamanho results.
        /// </summary>
        public static IAggregateFluent<ProdutoServicoEmpresa> AggregateProdutoServicoEmpresaComPrecoProdutoServico(this IMongoCollection<ProdutoServicoEmpresa> collection, FilterDefinition<ProdutoServicoEmpresa> filter, short pagina, int tamanho)
        {
            // pagina counts from 1: the skip is tamanho*(pagina-1), so pagina 3 with tamanho 20
            // skips 40 and returns documents 41 to 60. Sorting by Id first gives the skip a fixed
            // order to count in. Collection names here are literals, not CollectionName results.
            // As re-types the result to ProdutoServicoEmpresa.
            return collection
                .Aggregate()
                .Match(filter)
                .SortBy(x => x.Id)
                .Skip((tamanho) * (pagina - 1))
                .Limit(tamanho)
                // Produto Servico
                .Lookup("ProdutosServicos", @"ProdutoServicoReferencia", id, @"ProdutoServico")
                .Unwind(@"ProdutoServico")
                // Precos
                .Lookup("Precos", @"PrecoReferencia", id, @"Preco")
                .Unwind(@"Preco")
                // Estoques
                .Lookup("Estoques", @"EstoqueReferencia", id, @"Estoque")
                .Unwind(@"Estoque", new AggregateUnwindOptions<ProdutoServicoEmpresa>() { PreserveNullAndEmptyArrays = true })
                .As<ProdutoServicoEmpresa>();
        }

        /// <summary>
        /// Builds a $cond expression for $addFields: when the value at field equals an empty
        /// document it yields null, otherwise it yields the value itself. For field
        /// "TributacaoEstadual.UfsTributacao.Publico", {Publico: {}} becomes {Publico: null}, while
        /// a filled Publico passes through unchanged.
        /// </summary>
        private static BsonDocument GetCondBsonDocument(string field)
        {
            // The test compares against a literal empty BsonDocument. The $ put before field makes
            // it a field reference both in that test and in the else branch.
            return new BsonDocument()
            {
                {
                    "$cond", new BsonArray()
                    {
                        new BsonDocument()
                        {
                            {"$eq", new BsonArray() { $"${field}", new BsonDocument()}},
                        },
                        BsonNull.Value,
                        $"${field}"
                    }
                }
            }; 
        }
    }
}
