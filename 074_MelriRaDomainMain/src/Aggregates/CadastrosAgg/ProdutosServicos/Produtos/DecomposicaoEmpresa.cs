/*
 * Represents the company-specific record of a decomposition product, built on ProdutoEmpresa.
 * Criar produces a resolved copy: it carries over this instance's fiscal, pricing, display and
 * sales fields and swaps the estoque, produto and preco reference ids for the matching objects
 * from the supplied collections. SetarProdutoServicoEmpresa then lets the linked Decomposicao pass
 * a list of company records to its components, so it depends on ProdutoServico being available.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Linq;
    using Impressoras;
    using TributacoesEstadual;
    using TributacoesFederal;
    using CalculosVendasPrecos;
    using Condicoes;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.StatusLocalizacoes;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.VendasPrecos;
    using Infrastructure.Crosscutting.ValueObject.NumeroFichaConteudoImportacao;
    using Ajustes;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
    using IntervalosValidade;
    using Estabelecimentos;
    using Boletos;
    using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
    using Application.Main.Dto.Dto.Array;
    using Application.Main.Dto.Dto.Enum;
    using Domain.Main.Resources;

    /// <summary>
    /// Decomposição Empresa
    /// </summary>
    public partial class DecomposicaoEmpresa : ProdutoEmpresa
    {

        /// <summary>
        /// Construtor padrão
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DecomposicaoEmpresa()
        {
        }

        /// <summary>
        /// Criar
        /// </summary>
        /// <param name="produtosServicos"></param>
        /// <param name="estoques"></param>
        /// <param name="precos"></param>
        /// <param name="idTabelaPreco"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ProdutoServicoEmpresa Criar(IEnumerable<Estoque> estoques, IEnumerable<Preco> precos, IEnumerable<ProdutoServico> produtosServicos, string idTabelaPreco = null)
        {
            // Each reference is resolved by comparing a candidate's Id with the stored reference
            // id. An unmatched estoque or produto becomes null, but SetarTabelaPreco is called
            // directly on the preco lookup result, so precos must contain an entry whose Id equals
            // PrecoReferencia. idTabelaPreco defaults to null and is forwarded as given. Versao
            // and Id are copied last, so the new object keeps this one's identity and version
            // instead of receiving a new id.
            return new DecomposicaoEmpresa(TributacaoEstadualReferencia,
                                            TributacaoIbsCbsReferencia,
                                            TributacaoIsReferencia,
                                            estoques.FirstOrDefault(x => x.Id.Equals(this.EstoqueReferencia)),
                                            Localizacao,
                                            NumeroFichaConteudoImportacao,
                                            ReferenciaPrecoEtiqueta, 
                                            produtosServicos.FirstOrDefault(x => x.Id.Equals(this.ProdutoServicoReferencia)),
                                            EmpresaReferencia,
                                            NcmNbs,
                                            precos.FirstOrDefault(x => x.Id.Equals(this.PrecoReferencia)).SetarTabelaPreco(idTabelaPreco),
                                            TributacaoFederalReferencia,
                                            Tara,
                                            DataUltimaAlteracaoTributacaoEstadual,
                                            DataUltimaAlteracaoTributacaoIbsCbs,
                                            DataUltimaAlteracaoTributacaoIs,
                                            DisponivelApp,
                                            AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia,
                                            CalculoPrecoCustoReferencia,
                                            CalculoPrecoVendaReferencia,
                                            MargemLucroAplicada,
                                            ImpressoraReferencia,
                                            CondicaoEspecial,
                                            LimiteDesconto,
                                            PercentualComissao,
                                            CodigoEspecificadorSubstituicaoTributaria,
                                            CodigoBeneficioFiscalUf,
                                            SistematicaAtacadista,
                                            CodigoInformacaoAdicionalUf,
                                            CodigoItemIndiceParticipacaoMunicipio,
                                            CodigoBeneficioFiscalCreditoPresumido,
                                            PercentualCreditoPresumido,
                                            VasilhameReferencia,
                                            Vendavel,
                                            Versao, Id);
        }

        /// <summary>
        /// Setar Produto Servico Empresa
        /// </summary>
        /// <param name="produtosEmpresa"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarProdutoServicoEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosEmpresa) {
            // Converts the linked ProdutoServico with To<Decomposicao>() and delegates to it, so
            // ProdutoServico must already be set and must be a decomposition. The list then goes
            // unchanged to each of that decomposition's components.
            ProdutoServico.To<Decomposicao>().SetarProdutosServicosEmpresa(produtosEmpresa);
        }
    }
}
