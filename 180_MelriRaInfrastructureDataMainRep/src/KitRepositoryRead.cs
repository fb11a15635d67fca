/*
 * Reads Kit documents from MongoDB and attaches to each kit the company-specific product/service
 * records its items point to, fetched through the injected IProdutoServicoEmpresaRepositoryRead
 * for a given empresaReferencia. The Find overloads and ObterPorCodigoInterno filter kits first.
 * They then run one batched lookup over all item references and call
 * PreencherProdutoServicoEmpresa on every kit. A count query finds active scale-bound kits whose
 * CodigoInterno is not purely numeric within a digit limit. A small factory builds a new
 * repository per call.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class KitRepositoryRead : RepositoryRead<Kit>, IKitRepositoryRead
    {
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        public KitRepositoryRead(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        /// <summary>
        /// Loads every kit matching the specification and informacao filter into memory, without
        /// paging. It then fills them with the same steps as Preencher.
        /// </summary>
        public IEnumerable<Kit> Find(ISpecification<Kit> specification, string informacao, string empresaReferencia)
        {
            var kits = Collection.Find(GetFilter(specification, informacao)).ToList();
            //Preenchimento dos ProdutosServicosEmpresas
            var produtoServicoReferencias = kits.SelectMany(x => x.Itens.Select(i => i.ProdutoReferencia)).ToListEmptyWhenNull();            
            //Obter os produtos relacionados ao kit
            var kitEmpresas = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico(x => x.Id, produtoServicoReferencias, empresaReferencia);

            foreach (var kit in kits)
                kit.PreencherProdutoServicoEmpresa(kitEmpresas);

            return kits;
        }

        /// <summary>
        /// Hides the base paged Find with new, so this version runs only when called through this
        /// class type. The base page's list is filled and rewrapped with the requested pagina and
        /// tamanho.
        /// </summary>
        public async new Task<IPage<Kit>> Find(ISpecification<Kit> specification, string informacao, string empresaReferencia, short pagina = 1, int tamanho = int.MaxValue, Crosscutting.Enum.SortType pSort = Crosscutting.Enum.SortType.None, Expression<System.Func<Kit, object>> pOrderBy = null)
        {
            var page = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);

            return new Page<Kit>(pagina, tamanho, Preencher(page.Lista, empresaReferencia));
        }

        public Kit ObterPorCodigoInterno(string codigoInterno, string empresaReferencia)
        {
            // Null, empty or whitespace codes return null without querying.
            if (string.IsNullOrWhiteSpace(codigoInterno))
                return null;

            // Only active kits with an exact CodigoInterno match qualify; if several match,
            // FirstOrDefault takes the first.
            var specAtivo = new AndSpecification<Kit>(Domain.Core.EntitySpecification<Kit>.Ativo(),
                                                      new DirectSpecification<Kit>(x => x.CodigoInterno.Equals(codigoInterno)));

            var resultado = Collection.Find(GetFilter(specAtivo, string.Empty)).FirstOrDefault();
            // The single kit is wrapped in a list so it goes through the same batched fill as a
            // search result.
            return HelperObject.IsNull(resultado) ? null : Preencher(new List<Kit> { resultado }, empresaReferencia)
                                                                                          .FirstOrDefault();
        }

        public int ContarParaBalancaComCodigoInvalido(int quantidadeDigitos)
        {
            // The negative lookahead rejects codes made only of 1 to quantidadeDigitos digits.
            // With 4, '123' is excluded while '12345' and 'A12' are counted. The doubled braces in
            // the interpolated string become literal regex braces.
            var exletras = Builders<Kit>.Filter.Regex(x => x.CodigoInterno, 
                                                      new BsonRegularExpression($@"^(?!\d{{1,{quantidadeDigitos}}}$).+$")); //Exclui os 1-quantidadeDigitos dígitos

            // The driver's long count is cast to int.
            return (int)Collection.Count(Builders<Kit>.Filter.And(GetFilter(EspecificacaoParaBalanca(), string.Empty), exletras));
        }

        private static ISpecification<Kit> EspecificacaoParaBalanca()
        {
            return new AndSpecification<Kit>(Domain.Core.EntitySpecification<Kit>.Ativo(),
                                                      new DirectSpecification<Kit>(x => x.EnviarParaBalanca));
        }

        /// <summary>
        /// Collects every item's ProdutoReferencia across all kits, so one repository call serves
        /// the whole set. Each kit is then filled from that shared result.
        /// </summary>
        private IEnumerable<Kit> Preencher(IEnumerable<Kit> kits, string empresaReferencia)
        {
            //Preenchimento dos ProdutosServicosEmpresas
            var produtoServicoReferencias = kits.SelectMany(x => x.Itens.Select(i => i.ProdutoReferencia)).ToListEmptyWhenNull();
            //Obter os produtos relacionados ao kit
            var kitEmpresas = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico(x => x.Id, produtoServicoReferencias, empresaReferencia);

            foreach (var kit in kits)
                kit.PreencherProdutoServicoEmpresa(kitEmpresas);

            return kits;
        }
    }

    public class KitRepositoryReadFactory
    {
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        public KitRepositoryReadFactory(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        /// <summary>
        /// Each call builds a new repository that shares the same injected dependency.
        /// </summary>
        public IKitRepositoryRead Criar() => new KitRepositoryRead(_produtoServicoEmpresaRepositoryRead);

    }
}
