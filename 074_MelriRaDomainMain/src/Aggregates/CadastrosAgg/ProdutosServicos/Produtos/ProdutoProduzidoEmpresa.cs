/*
 * Represents a company product that is manufactured from a technical sheet, and adds that sheet to
 * the inherited product behaviour. Criar rebuilds a full instance from the object's own reference
 * ids plus already loaded stock, price and product collections. ObterIdsMateriasPrimas lists the
 * raw-material product ids the sheet needs, and a caller can load those products and hand them to
 * PreencherMateriasPrimas so that each production stage is filled in.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MongoDB.Bson;
using System.Linq;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public partial class ProdutoProduzidoEmpresa : ProdutoEmpresa
    {
        /// <summary>
        /// Source for the raw-material queries below and for the sheet copied into replicas; those
        /// methods dereference it without a null check, so they require it to be set.
        /// </summary>
        public virtual FichaTecnica FichaTecnica { get; protected set; }

        /// <summary>
        /// Each reference id (EstoqueReferencia, PrecoReferencia, ProdutoServicoReferencia) is
        /// matched by Id in the supplied collection; an unmatched stock or product yields null for
        /// that argument, and the matched price gets the optional price-table id applied before
        /// being passed on.
        /// </summary>
        public override ProdutoServicoEmpresa Criar(IEnumerable<Estoque> estoques, IEnumerable<Preco> precos, IEnumerable<ProdutoServico> produtosServicos, string idTabelaPreco = null) => new ProdutoProduzidoEmpresa(FichaTecnica, TributacaoEstadualReferencia, TributacaoIbsCbsReferencia, TributacaoIsReferencia, estoques.FirstOrDefault(a => a.Id.Equals(EstoqueReferencia)), Localizacao, NumeroFichaConteudoImportacao, ReferenciaPrecoEtiqueta, produtosServicos.FirstOrDefault(a => a.Id.Equals(ProdutoServicoReferencia)), EmpresaReferencia, NcmNbs, precos.FirstOrDefault(a => a.Id.Equals(PrecoReferencia)).SetarTabelaPreco(idTabelaPreco), TributacaoFederalReferencia, Tara, DataUltimaAlteracaoTributacaoEstadual, DataUltimaAlteracaoTributacaoIbsCbs, DataUltimaAlteracaoTributacaoIs, DisponivelApp, AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia, CalculoPrecoCustoReferencia, CalculoPrecoVendaReferencia, MargemLucroAplicada, ImpressoraReferencia, CondicaoEspecial, LimiteDesconto, PercentualComissao, CodigoEspecificadorSubstituicaoTributaria, CodigoBeneficioFiscalUf, SistematicaAtacadista, CodigoInformacaoAdicionalUf, CodigoItemIndiceParticipacaoMunicipio, CodigoBeneficioFiscalCreditoPresumido, PercentualCreditoPresumido, VasilhameReferencia, Vendavel, Versao, Id);

        /// <summary>
        /// The replica keeps the base copy but gets this sheet with its cost reference set to the
        /// empty ObjectId string, so the copy does not keep the original's cost link.
        /// </summary>
        protected override ProdutoServicoEmpresaFactory GerarReplica(EmitenteTributacao emitenteTributacao)
            => base.GerarReplica(emitenteTributacao).SetarFichaTecnica(FichaTecnica.ComCustoReferencia(ObjectId.Empty.ToString()).Build());

        /// <summary>
        /// Yields distinct raw-material ids across all stages in first-seen order: stages holding
        /// A,B and B,C give A,B,C. The query is deferred, so it reads the sheet's current stages
        /// only when enumerated.
        /// </summary>
        public virtual IEnumerable<ObjectId> ObterIdsMateriasPrimas() => FichaTecnica.EtapasProducao
                                                                                      .SelectMany(a => a.MateriasPrimas)
                                                                                      .GroupBy(a => a.ProdutoReferencia)
                                                                                      .Select(a => a.Key);

        /// <summary>
        /// Every stage receives the same whole list, so a single load of the products behind
        /// ObterIdsMateriasPrimas serves all stages.
        /// </summary>
        public virtual void PreencherMateriasPrimas(IEnumerable<ProdutoServicoEmpresa> produtosServicosMateriasPrimas)
        {
            foreach (var itemEtapaProducao in FichaTecnica.EtapasProducao)
                itemEtapaProducao.PreencherProdutosEmpresa(produtosServicosMateriasPrimas);
        }

        /// <summary>
        /// The guard condition holds only when the runtime type is exactly this class, so this
        /// parameterless path is meant for derived types; direct use raises the domain exception
        /// with the type name in its message.
        /// </summary>
        public ProdutoProduzidoEmpresa() : base() => Guard.Against<Domain.Exceptions.Exception>(GetType().Equals(typeof(ProdutoProduzidoEmpresa)), Messages.exception_Invalido
                                                                                                                                                     .FormatWith(GetType().Name));
    }
}
