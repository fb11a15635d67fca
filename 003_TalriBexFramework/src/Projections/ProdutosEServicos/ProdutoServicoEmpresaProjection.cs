/*
 * Converts framework product/service records for the selected company into domain objects. Morfar
 * reduces a company-product reference to its ObjectId. RetornaObjetoProdutoServicoEmpresa
 * assembles a full domain ProdutoServicoEmpresa by running each nested part of the conversion
 * record through its own Morfar projection and feeding the results into one factory chain. The
 * company reference comes from the shared InformacaoPadrao.EmpresaSelecionada, so a company must
 * be selected before conversion. Failures are logged together with the offending record and
 * rethrown with its Id in the message.
 */
using System;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.CalculoPrecoCustoAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.CalculoPrecoVendaAgg;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects;
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
  
    public static class ProdutoServicoEmpresaProjection
    {
        public static ObjectId Morfar(this TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            // The null-object case maps to ObjectId.Empty instead of null because ObjectId is a
            // struct. Otherwise Id must be a 24-digit hex string, or ObjectId.Parse throws.
            return !produtoServicoEmpresa.Is<ProdutoServicoEmpresaNull>()
                   ? ObjectId.Parse(produtoServicoEmpresa.Id)
                   : ObjectId.Empty;
        }

        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa RetornaObjetoProdutoServicoEmpresa(this ProdutoServicoEmpresaConversao produtoServicoEmpresaConversao)
        {
            try
            {                
                // Every step sits inside the try, so a failure in any nested projection, or in a
                // parse inside one, surfaces through the same catch.
                var produtoServicoEmpresa = FluentFactory<ProdutoServicoEmpresaFactory>.Init()
                                                                                       .SetarProdutoServico(produtoServicoEmpresaConversao.ProdutoServicoConversao.Morfar())
                                                                                       .SetarEmpresaReferencia(InformacaoPadrao.EmpresaSelecionada.Id.ToString())
                                                                                       .SetarEstoque(produtoServicoEmpresaConversao.ProdutoEmpresaConversao.Estoque.Morfar(false))
                                                                                       .SetarPreco(produtoServicoEmpresaConversao.Preco.Morfar())
                                                                                       .SetarLimiteDesconto(produtoServicoEmpresaConversao.LimiteDesconto)
                                                                                       .SetarPercentualComissao(produtoServicoEmpresaConversao.PercentualComissao)
                                                                                       .SetarNumeroFichaConteudoImportacao(produtoServicoEmpresaConversao.ProdutoEmpresaConversao.NumeroFichaConteudoImportacao)
                                                                                       .SetarLocalizacao(produtoServicoEmpresaConversao.ProdutoEmpresaConversao.Localizacao.IsNullOrEmpty() ? null :
                                                                                        Localizacao.Criar().ComDescricao(produtoServicoEmpresaConversao.ProdutoEmpresaConversao.Localizacao).Build())
                                                                                       .SetarTributacaoMunicipalReferencia(produtoServicoEmpresaConversao.ServicoEmpresaConversao.TributacaoMunicipalReferencia)
                                                                                       .SetarTributacaoEstadualReferencia(produtoServicoEmpresaConversao.ProdutoEmpresaConversao.TributacaoEstadualReferencia)
                                                                                       .SetarNcmNbs(produtoServicoEmpresaConversao.Morfar())
                                                                                       .SetarTributacaoFederalReferencia(produtoServicoEmpresaConversao.TributacaoFederalReferencia)
                                                                                       .SetarCondicaoEspecial(produtoServicoEmpresaConversao.CondicaoEspecial.Morfar())
                                                                                       .SetarImpressoraReferencia(produtoServicoEmpresaConversao.ImpressoraReferencia)
                                                                                       .SetarCalculoPrecoCustoReferencia(produtoServicoEmpresaConversao.CalculoPrecoCustoReferencia)
                                                                                       .SetarCalculoPrecoVendaReferencia(produtoServicoEmpresaConversao.CalculoPrecoVendaReferencia)
                                                                                       .SetarCodigoEspecificadorSubstituicaoTributaria(produtoServicoEmpresaConversao.ProdutoEmpresaConversao.CodigoEspecificadorSubstituicaoTributaria)
                                                                                       .Criar();
                    

                return produtoServicoEmpresa;
            }
            catch (Exception ex)
            {
                // The whole conversion record is logged before rethrowing so the failing input can
                // be inspected. The new message appends the record's Id, as in "<original message>
                // - Id ProdutoServicoEmpresa - 42", and the new exception carries the original's
                // InnerException.
                ErrorInfo.GerarLog(produtoServicoEmpresaConversao);
                throw new Exception($"{ex.Message} - Id ProdutoServicoEmpresa - {produtoServicoEmpresaConversao.Id}", ex.InnerException);
            }
        }
    }
}
