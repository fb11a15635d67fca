/*
 * Builds product-supplier relations from query rows. It keeps the rows whose first element has a
 * PessoaId above 4 and takes one row per relation Id. Each kept row is converted with To and
 * linked to a Cfop that MapperProjectionCfop maps from the same rows.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.TributacoesEstaduais;
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionRelacaoProdutoFornecedor : MapperProjection<RelacaoProdutoPessoa>
    {
        private readonly MapperProjectionCfop _mapperProjectionCfop;

        public MapperProjectionRelacaoProdutoFornecedor()
        {
            _mapperProjectionCfop = new MapperProjectionCfop();
        }

        public override IEnumerable<RelacaoProdutoPessoa> Map(IEnumerable<object[]> allObjs)
        {
            var lstRps = new List<RelacaoProdutoPessoa>();
            var cfops = _mapperProjectionCfop.Map(allObjs);
            // Example: rows with Ids 7, 7, 9 and PessoaId 5 give two relations, and the first row
            // with Id 7 is the one kept. A row with PessoaId 4 is dropped.
            foreach (var relacaoProdutoPessoa in allObjs.Where(relProdPessoa => ((RelacaoProdutoPessoa) relProdPessoa[0]).PessoaId > 4).GroupBy(relProdPessoa => ((RelacaoProdutoPessoa) relProdPessoa[0]).Id).Select(x => x.FirstOrDefault()))
            {
                var map = relacaoProdutoPessoa.To<RelacaoProdutoPessoa>();
                // Cfop stays null when no mapped Cfop has this relation's CfopId.
                map.Cfop = cfops.FirstOrDefault(c => c.Id == map.CfopId);
                lstRps.Add(map);
            }

            return lstRps;
        }
    }
}
