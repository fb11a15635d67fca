/*
 * Builds the stock list from several Firebird queries and derives the product/service, line-column
 * and grade lists from it, caching both results on the instance. ObterListaDeEstoques must finish
 * before the three-argument ObterListaProdutosServicos, because that overload reads _estoques. The
 * parameterless overload, ObterListaLinhasColunas and ObterListaGrades all read the
 * ProdutoEServicoLista that this overload builds. Once a cache is filled it is returned as it is,
 * so later calls ignore the arguments they pass.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Mappers;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;
using TalriBex.ServiceAdmG4.Queries;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Services
{
    public class EstoqueService : IEstoqueService
    {
        private IEnumerable<Estoque> _estoques;
        /// <summary>
        /// Built once by the three-argument ObterListaProdutosServicos. It holds the
        /// product/service, line-column and grade lists that the other methods read.
        /// </summary>
        private ProdutoEServicoLista _produtoEServicoLista;

        private readonly FirebirdContext _firebirdContext;

        public EstoqueService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Estoque>> ObterListaDeEstoques()
        {
            if (_estoques.IsNotNull())
            {
                return _estoques;
            }

            // Custom field names are read first because EstoquesInformacaoCamposPersonalizados
            // builds the query for their values from those names.
            var camposPersonalizados = await _firebirdContext.QueryManyAsync<NomePersonalizado>(CadastrosQuery.EstoquesFieldsCamposPersonalizados);

            // When no field names come back, the second query is skipped and an empty sequence is
            // passed on, so the mapper always gets a collection. Each dynamic row is cast with as,
            // which yields null for any row that is not an IDictionary.
            var informacoesCamposPersonalizados = camposPersonalizados != null && camposPersonalizados.Any() 
                        ? (await _firebirdContext.QueryManyAsync<dynamic>(CadastrosQuery.EstoquesInformacaoCamposPersonalizados(camposPersonalizados))).Select(i => i as IDictionary<string, dynamic>) 
                        : Enumerable.Empty<IDictionary<string, dynamic>>();

            // Serials, components and IPI framing codes are loaded in full and grouped into
            // lookups below, so the stock mapper can find them per key. A key with no entries
            // gives an empty group from ILookup, not an error.
            var seriais = await _firebirdContext.QueryAsync<Seriais>(CadastrosQuery.Serial, new MapperProjectionSerial());
            var componentes = await _firebirdContext.QueryAsync<Composicao>(CadastrosQuery.Componente, new MapperProjectionComponente());
            var codigosEnquadramentoIpi = await _firebirdContext.QueryAsync<Codigos_Enquadramento_Ipi>(CadastrosQuery.CodigoEnquadramentoIpi, new MapperProjectionCodigoEnquadramentoIpi());

            _estoques = await _firebirdContext.QueryAsync<Estoque>(CadastrosQuery.Estoques,
                                new MapperProjectionEstoque(seriais.ToLookup(s => s.Codigo),
                                                            componentes.ToLookup(c => c.Produto),
                                                            codigosEnquadramentoIpi.ToLookup(c => c.Id),
                                                            informacoesCamposPersonalizados));

            return _estoques;
        }

        public async Task<IEnumerable<ProdutoEServico>> ObterListaProdutosServicos()
        {
            // Returns the list made by the three-argument overload, so that overload must have run
            // first on this instance.
            var produtoEServicos = await Task.FromResult(_produtoEServicoLista.ProdutoEServicos);
            return produtoEServicos;
        }

        public async Task<IEnumerable<ProdutoEServico>> ObterListaProdutosServicos(ILookup<string, TributacaoFederal> tributacoesFederais,
                                                        ILookup<string, Unidades> unidadesMedidas,
                                                        IEnumerable<CampoPersonalizado> camposPersonalizados)
        {
            if (_produtoEServicoLista.IsNotNull())
            {
                return _produtoEServicoLista.ProdutoEServicos;
            }

            // Only custom fields of the ProdutosEServicos module are passed on; fields of other
            // modules are dropped here.
            _produtoEServicoLista = new ProdutoEServicoLista(tributacoesFederais,
                                                             unidadesMedidas,
                                                             camposPersonalizados.Where(c => c.Modulo == Modulo.ProdutosEServicos));

            // Fills the list from the cached stocks, so ObterListaDeEstoques must have completed
            // before this point.
            _produtoEServicoLista.AdicionarProdutosEServicos(_estoques);

            var produtoEServicos = await Task.FromResult(_produtoEServicoLista.ProdutoEServicos);
            return produtoEServicos;
        }

        public async Task<IEnumerable<LinhaColuna>> ObterListaLinhasColunas(ILookup<string, TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal.TributacaoFederal> tributacoesFederais,
                                                                            ILookup<string, TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Unidades> unidadesMedidas,
                                                                            IEnumerable<TalriBex.ServiceAdmG4.Objects.CamposPersonalizados.CampoPersonalizado> camposPersonalizados)
        {
            // Called only to make sure _produtoEServicoLista is built. ObterListaGrades relies on
            // the same cached list.
            await ObterListaProdutosServicos(tributacoesFederais, unidadesMedidas, camposPersonalizados);
            
            var linhasColunas = _produtoEServicoLista.LinhasColunas;
            return linhasColunas;
        }

        public async Task<IEnumerable<Grade>> ObterListaGrades(ILookup<string, TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal.TributacaoFederal> tributacoesFederais,
                                                               ILookup<string, TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Unidades> unidadesMedidas,
                                                               IEnumerable<TalriBex.ServiceAdmG4.Objects.CamposPersonalizados.CampoPersonalizado> camposPersonalizados)
        {
            await ObterListaProdutosServicos(tributacoesFederais, unidadesMedidas, camposPersonalizados);

            var grades = _produtoEServicoLista.Grades;
            return grades;
        }
    }
}
