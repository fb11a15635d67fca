  /*
   * Finds product/service records from one text value and turns them into company-scoped results.
   * The private search tests the value against the internal code, the id and the barcode (joined
   * by OR), ANDs that with a caller-supplied filter, then sorts and pages in the database. The
   * company search first resolves active products from the value, then pages the company records
   * that reference them.
   */
  using MelriRa.Domain.Core;
  using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
  using MelriRa.Infrastructure.Crosscutting.Enum;
  using MelriRa.Infrastructure.Data.Core;
  using MongoDB.Driver;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Linq.Expressions;

  namespace MelriRa.Infrastructure.Data.Main.Repositories
  {
      public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
      {
          #region [Métodos Privados]

          private IEnumerable<ProdutoServico> ObterProdutosServicosAtivosPorIdOuCodigoInternoOuCodigoBarras(MelriRa.Infrastructure.Data.Core.Interfaces.ISpecification<ProdutoServico> specification, string informacao, short pagina, int tamanho, SortType pSort = SortType.Descending, Expression<Func<ProdutoServico, object>> pOrderBy = null)
          {
              // A null or empty value returns an empty sequence and never queries the database.
              if (string.IsNullOrEmpty(informacao))
                  return Enumerable.Empty<ProdutoServico>();

              // The caller's specification must hold, and so must at least one of: internal code,
              // id or barcode matches the given value.
              var query = GetCollection<ProdutoServico>()
                  .Find(ProdutoServicoEmpresaSpecifications
                      .AndSpecification(specification,
                              ProdutoServicoSpecifications
                                      .OrPorCodigoBarras(
                                          ProdutoServicoSpecifications
                                                  .OrPorProdutoServicoId(
                                                      ProdutoServicoSpecifications.CodigoInterno(informacao),
                                                      informacao),
                                          informacao))
                      .SatisfiedBy());

              // Sorting and paging are applied to the query before it runs, so only one page is
              // read.
              var query2 = SortEx(query, pagina: pagina, tamanho: tamanho, pSort: pSort, pOrderBy: pOrderBy);

              // ToList runs the query here, so the caller gets a materialized list.
              return query2.ToList();
          }

          #endregion

          #region [Interface de Adaptação ao IMendes]

          
          public MelriRa.Infrastructure.Data.Core.Interfaces.IPage<ProdutoServicoEmpresa> FindParaIMendes(string informacao,
            string idEmpresa,
              short pagina,
              int tamanho, 
              SortType pSort = SortType.Descending, 
              Expression<Func<ProdutoServicoEmpresa, object>> pOrderBy = null)
        {
            var produtos = ObterProdutosServicosPorCodigoInternoOuCodigoBarrasOuCodigoIMendes(ProdutoServicoSpecifications.Ativo(), informacao);

            // The page holds only company records whose product reference is among the ids found
            // above; if none were found, the In filter yields an empty page.
            return ObterPaginaProdutoServicoEmpresa(idEmpresa,
                                                    Builders<ProdutoServicoEmpresa>.Filter.In(x => x.ProdutoServicoReferencia,
                                                                                                                              produtos.Select(x => x.Id)), pagina, tamanho, pSort, pOrderBy);
          }
          #endregion
      }
  }
