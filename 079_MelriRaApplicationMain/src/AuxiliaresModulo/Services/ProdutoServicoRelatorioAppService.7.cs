/*
 * Builds product report data from the read repositories: product lists grouped by subgroup or
 * group, controlled medicines broken down by stock lot, and products with a special condition. The
 * group report reuses the subgroup report, calling it once for each subgroup id the group
 * references. Each method returns a deferred LINQ projection, so the queries and mappings run when
 * the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MoreLinq;
using MongoDB.Bson;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class ProdutoServicoRelatorioAppService : IProdutoServicoRelatorioAppService
    {
        #region Service Returns

        /// <summary>
        /// Returns one entry for each distinct subgroup reference found among the active products.
        /// Stock values are multiplied into totals, for example quantity 3 at cost 10 gives a
        /// CustoTotal of 30.
        /// </summary>
        public IEnumerable<ProdutoSubgrupoDto> ObterListaProdutosSubgrupos(string subgrupoReferencia, IUsuarioIdentity usuarioIdentity)
        {           
            // An empty reference lists all active products. Any other value must parse as an
            // ObjectId and further limits the list to that subgroup.
            var produto = string.IsNullOrEmpty(subgrupoReferencia)
                ? _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.PorAtivoProduto(), usuarioIdentity)
                : _produtoServicoEmpresaRepositoryRead.Find(new AndSpecification<ProdutoServico>(ProdutoServicoSpecifications.PorAtivoProduto(), ProdutoServicoSpecifications.AtivoPorSubGrupo(ObjectId.Parse(subgrupoReferencia))), usuarioIdentity);
            // Loads every referenced subgroup in a single batch call, so the name lookup in the
            // projection does not query once per group.
            var subgrupos = _subGrupoRepositoryRead.GetIn(x => x.Id, produto.Select(x => x.ProdutoServico.SubGrupoReferencia).ToArray());

            // Products whose subgroup is not among the loaded ones are labelled "Sem subgrupo
            // vinculado". When there is no company-level product or stock, the quantity falls back
            // to 0, so the three totals come out as 0.
            return produto
              .GroupBy(x => x.ProdutoServico.SubGrupoReferencia)
              .Select(group => new ProdutoSubgrupoDto
              {
                  Subgrupo = subgrupos.FirstOrDefault(s => s.Id == group.Key)?.Descricao ?? "Sem subgrupo vinculado",
                  Produtos = group.Select(produto => new ProdutoListaDto
                  {
                      Ativo = produto.ProdutoServico.Ativo,
                      Descricao = produto.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis(),
                      CodigoInterno = produto.ProdutoServico.CodigoInterno,
                      CodigoBarras = produto.ProdutoServico.To<Produto>().CodigoBarras,
                      UnidadeMedida = produto.ProdutoServico.UnidadeMedida.Sigla,
                      PrecoCusto = produto.Preco.Custo.Valor,
                      PrecoCustoMedio = produto.To<ProdutoEmpresa>()?.ValorCustoMedio ?? 0,
                      PrecoVenda = produto.Preco.PrecoVendaVigente,
                      Quantidade = produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0,
                      QuantidadeMaxima = produto.To<ProdutoEmpresa>()?.Estoque?.QuantidadeMaxima ?? 0,
                      QuantidadeMinima = produto.To<ProdutoEmpresa>()?.Estoque?.QuantidadeMinima ?? 0,
                      CustoTotal = (produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * produto.Preco.Custo.Valor,
                      VendaTotal = (produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * produto.Preco.PrecoVendaVigente,
                      CustoMedioTotal = (produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * produto.To<ProdutoEmpresa>()?.ValorCustoMedio ?? 0,
                      CamposPersonalizados = CampoPersonalizadoProjection.ProjectedAsDtoReport(produto.ProdutoServico.CamposPersonalizado),
                      CodigoEspecificadorSubstituicaoTributaria = produto.To<ProdutoEmpresa>()?.CodigoEspecificadorSubstituicaoTributaria,
                      NcmNbs = produto.To<ProdutoEmpresa>()?.NcmNbs.Codigo
                  })
              });
        }
        
        /// <summary>
        /// Each group becomes one entry whose subgroups are filled by ObterListaProdutosSubgrupos,
        /// which runs one product query for each subgroup id.
        /// </summary>
        public IEnumerable<ProdutoGrupoDto> ObterListaProdutosGrupos(string grupoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // An empty reference selects all active groups. Otherwise the single group whose Id
            // equals the parsed ObjectId is selected.
            var specGrupo = string.IsNullOrEmpty(grupoReferencia) ? EntitySpecification<Grupo>.Ativo() : new DirectSpecification<Grupo>(x => x.Id.Equals(ObjectId.Parse(grupoReferencia)));
            // The subgroup id is passed as a string, so the subgroup report always takes its
            // filtered path. Subgroups with no matching active products add nothing to the group's
            // list.
            return _grupoRepositoryRead.Find(specGrupo).ToListEmptyWhenNull().Select(x => new ProdutoGrupoDto
            {
                Grupo = x.Descricao,
                SubGrupos = new List<ProdutoSubgrupoDto>(x.SubGruposReferencia.SelectMany(y => ObterListaProdutosSubgrupos(y.ToString(), usuarioIdentity)))
            });
        }

        /// <summary>
        /// Produces one row for each stock lot item, not one row for each medicine. For example, a
        /// medicine with two lots yields two rows that share the same description and price.
        /// </summary>
        public IEnumerable<MedicamentoControladoDto> ObterMedicamentosControlados(int codigoClasseTerapeutica, IUsuarioIdentity usuarioIdentity)
        {
            // Medicines are kept only when their therapeutic class code matches and their stock is
            // an EstoqueLote. The later cast to EstoqueLote relies on that filter. OfType drops
            // any item that does not implement IItemEstoqueLote.
            return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.PorAtivoMedicamento(), usuarioIdentity)
                .Where(produtoEmpresa => produtoEmpresa.ProdutoServico.To<Medicamento>().ClasseTerapeutica.Codigo.Equals(codigoClasseTerapeutica))
                .Where(medicamento => medicamento.To<ProdutoEmpresa>().Estoque is EstoqueLote)
                .Select(medicamento => new {medicamento, estoque = medicamento.To<ProdutoEmpresa>()?.Estoque?.To<EstoqueLote>()})
                .SelectMany(a => a.estoque.Itens.OfType<IItemEstoqueLote>(), (a, lote) => new MedicamentoControladoDto
                {
                    Descricao = a.medicamento.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis(),
                    CodigoInterno = a.medicamento.ProdutoServico.CodigoInterno,
                    PrecoVenda = a.medicamento.Preco.PrecoVendaVigente,
                    Quantidade = lote.Quantidade,
                    NumeroLote = lote.Numero,
                    DataFabricacao = lote.DataFabricacao,
                    DataValidade = lote.DataValidade,
                    RegistroMinisterioSaude = a.medicamento.ProdutoServico.To<Medicamento>().RegistroMinisterioSaude
                });
        }

        /// <summary>
        /// Unlike the other methods, this one takes no user identity.
        /// </summary>
        public IEnumerable<ProdutoServicoComCondicaoEspecialDto> ObterProdutoComCondicaoEspecial()
        {
            // Condicao is the text of CondicaoEspecial as given by its ToString.
            return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.AtivoComCondicaoEspecial())
                .Select(produtoComCondicaoEspecial => new ProdutoServicoComCondicaoEspecialDto
                {
                    Descricao = produtoComCondicaoEspecial.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis(),
                    CodigoInterno = produtoComCondicaoEspecial.ProdutoServico.CodigoInterno,
                    PrecoVenda = produtoComCondicaoEspecial.Preco.PrecoVendaVigente,
                    Condicao = produtoComCondicaoEspecial.CondicaoEspecial.ToString()
                });
        }
        #endregion
    }
}
