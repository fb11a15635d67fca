/*
 * Builds ProdutoEServico objects from the flat rows of a multi-mapped query, where each row is an
 * object array whose first element is the ProdutoEServico. Map first runs every child projection
 * over all rows to build shared collections: compositions, medicines, fuels, serials, grids,
 * fiscal codes and custom-field info. It then reduces the rows to one per product Id and assembles
 * each product in parallel from its own row plus those collections. The collections are built once
 * before the parallel loop and handed to every product, and the result list is guarded by a lock.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.CamposPersonalizados;
using TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa;
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using TalriBex.ServiceG5.Objects.CodigosFiscaisTributarios;
using TalriBex.ServiceG5.Objects.GenerosItem;
using TalriBex.ServiceG5.Objects.Grades;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Objects.Seriais;
using TalriBex.ServiceG5.Objects.TiposProdutoAnp;

namespace TalriBex.ServiceG5.Mappers
{
    /// <summary>
    /// Holds one instance of each child projection, created in the constructor and reused by every
    /// call to Map, including concurrently from inside its parallel loop.
    /// </summary>
    public class MapperProjectionProdutoEServico : MapperProjection<ProdutoEServico>
    {
        private readonly MapperProjectionCodigoFiscalTributario _mapperProjectionCodigoFiscalTributario;
        private readonly MapperProjectionProduto _mapperProjectionProduto;
        private readonly MapperProjectionServico _mapperProjectionServico;
        private readonly MapperProjectionMedicamento _mapperProjectionMedicamento;
        private readonly MapperProjectionLoteMedicamento _mapperProjectionLoteMedicamento;
        private readonly MapperProjectionComposicao _mapperProjectionComposicao;
        private readonly MapperProjectionComposicaoItem _mapperProjectionComposicaoItem;
        private readonly MapperProjectionCombustivel _mapperProjectionCombustivel;
        private readonly MapperProjectionProdutoEmpresa _mapperProjectionProdutoEmpresa;
        private readonly MapperProjectionSerial _mapperProjectionSerial;
        private readonly MapperProjectionProdutoGrade _mapperProjectionProdutoGrade;
        private readonly MapperProjectionGradeColuna _mapperProjectionGradeColuna;
        private readonly MapperProjectionGradeLinha _mapperProjectionGradeLinha;
        private readonly MapperProjectionTipoProdutoAnp _mapperProjectionTipoProdutoAnp;
        private readonly MapperProjectionCampoPersonalizado _mapperProjectionCampoPersonalizado;
        private readonly MapperProjectionInformacaoCampoPersonalizado _mapperProjectionInformacaoCampoPersonalizado;

        public MapperProjectionProdutoEServico()
        {
            _mapperProjectionCodigoFiscalTributario = new MapperProjectionCodigoFiscalTributario();
            _mapperProjectionProduto = new MapperProjectionProduto();
            _mapperProjectionServico = new MapperProjectionServico();
            _mapperProjectionMedicamento = new MapperProjectionMedicamento();
            _mapperProjectionLoteMedicamento = new MapperProjectionLoteMedicamento();
            _mapperProjectionComposicao = new MapperProjectionComposicao();
            _mapperProjectionComposicaoItem = new MapperProjectionComposicaoItem();
            _mapperProjectionCombustivel = new MapperProjectionCombustivel();
            _mapperProjectionProdutoEmpresa = new MapperProjectionProdutoEmpresa();
            _mapperProjectionSerial = new MapperProjectionSerial();
            _mapperProjectionProdutoGrade = new MapperProjectionProdutoGrade();
            _mapperProjectionGradeColuna = new MapperProjectionGradeColuna();
            _mapperProjectionGradeLinha = new MapperProjectionGradeLinha();
            _mapperProjectionTipoProdutoAnp = new MapperProjectionTipoProdutoAnp();
            _mapperProjectionCampoPersonalizado = new MapperProjectionCampoPersonalizado();
            _mapperProjectionInformacaoCampoPersonalizado = new MapperProjectionInformacaoCampoPersonalizado();
        }

        private IEnumerable<Composicao> MapComposicoes(IEnumerable<object[]> allObjs)
        {
            // The item list is built once, and the same full list is handed to every composition;
            // no filtering of items by composition happens here.
            var composicoesItens = _mapperProjectionComposicaoItem.Get(allObjs).ToList();

            return _mapperProjectionComposicao.Get(allObjs)
                                              .Select(composicao => _mapperProjectionComposicao.Map(composicao, new object[] { composicoesItens }))
                                              .ToList();
        }

        private IEnumerable<Medicamento> MapMedicamentos(IEnumerable<object[]> allObjs)
        {
            var lotesMedicamentos = _mapperProjectionLoteMedicamento.Get(allObjs).ToList();

            return _mapperProjectionMedicamento.Get(allObjs)
                                               .Select(medicamento => _mapperProjectionMedicamento.Map(medicamento, new object[] { lotesMedicamentos }))
                                               .ToList();
        }

        private IEnumerable<Combustivel> MapCombustiveis(IEnumerable<object[]> allObjs)
        {
            var tiposProdutosAnp = _mapperProjectionTipoProdutoAnp.Get(allObjs).ToList();

            // Each fuel gets the first ANP type whose Id equals its TipoProdutoAnpId, found by a
            // linear scan; when none matches, null is passed in its place.
            return _mapperProjectionCombustivel.Get(allObjs)
                                               .Select(combustivel => _mapperProjectionCombustivel.Map(combustivel, new object[] { tiposProdutosAnp.FirstOrDefault(tipo => tipo.Id == combustivel.TipoProdutoAnpId) }))
                                               .ToList();
        }

        private IEnumerable<Serial> MapProdutosSeriais(IEnumerable<object[]> allObjs)
        {
            return _mapperProjectionSerial.Get(allObjs).ToList();
        }

        private IEnumerable<ProdutoGrade> MapProdutosGrades(IEnumerable<object[]> allObjs)
        {
            // Columns and lines are indexed by Id in lookups so each grid entry is resolved
            // without a scan; a missing Id yields an empty group, so FirstOrDefault passes null
            // instead of throwing as a dictionary indexer would.
            var gradeColunas = _mapperProjectionGradeColuna.Get(allObjs).ToLookup(c => c.Id);
            var gradeLinhas = _mapperProjectionGradeLinha.Get(allObjs).ToLookup(l => l.Id);

            return _mapperProjectionProdutoGrade.Get(allObjs)
                                                .Select(produtoGrade => _mapperProjectionProdutoGrade.Map(produtoGrade, new object[] { gradeColunas[produtoGrade.GradeColunaId].FirstOrDefault(), gradeLinhas[produtoGrade.GradeLinhaId].FirstOrDefault() }))
                                                .ToList();
        }

        private IEnumerable<CodigoFiscalTributario> MapCodigosFiscaisTributarios(IEnumerable<object[]> allObjs)
        {
            return _mapperProjectionCodigoFiscalTributario.Get(allObjs).ToList();
        }

        private Produto MapProduto(Produto produto, IEnumerable<Composicao> composicoes, IEnumerable<Medicamento> medicamentos, IEnumerable<Combustivel> combustiveis)
        {
            // The three collections are passed whole to every product; none is narrowed to this
            // product here.
            return _mapperProjectionProduto.Map(produto, new object[] { composicoes, medicamentos, combustiveis });
        }

        private Servico MapServico(Servico servico, IEnumerable<CodigoFiscalTributario> ncms)
        {
            return _mapperProjectionServico.Map(servico, new object[] { ncms });
        }

        private ProdutoEmpresa MapProdutoEmpresa(ProdutoEmpresa produtoEmpresa, IEnumerable<Serial> seriais, IEnumerable<ProdutoGrade> grades)
        {
            // The value returned by Map is discarded and the instance received is returned, so the
            // caller sees whatever state that call left on produtoEmpresa.
            _mapperProjectionProdutoEmpresa.Map(produtoEmpresa, new object[] { seriais, grades });
            return produtoEmpresa;
        }

        private ProdutoEServicoEmpresa MapProdutoServicoEmpresa(ProdutoEServicoEmpresa produtoEServicoEmpresa, ProdutoEmpresa produtoEmpresa, ServicoEmpresa servicoEmpresa)
        {
            produtoEServicoEmpresa.ProdutoEmpresa = produtoEmpresa;
            produtoEServicoEmpresa.ServicoEmpresa = servicoEmpresa;
            return produtoEServicoEmpresa;
        }

        private ILookup<int, InformacaoCampoPersonalizado> MapCamposPersonalizados(IEnumerable<object[]> allObjs)
        {
            // Field definitions come from that projection's Map over all rows rather than Get, and
            // are indexed by Id so each info entry gets its definition, or null when none matches.
            var camposPersonalizados = _mapperProjectionCampoPersonalizado.Map(allObjs).ToLookup(c => c.Id);

            // Entries are grouped by IdPai so Map can fetch a product's entries by its Id; for
            // example, entries with IdPai 7 become the list for product 7.
            return _mapperProjectionInformacaoCampoPersonalizado.Get(allObjs)
                                                                .Select(informacaoCampoPersonalizado => _mapperProjectionInformacaoCampoPersonalizado.Map(informacaoCampoPersonalizado, new object[] { camposPersonalizados[informacaoCampoPersonalizado.CampoPersonalizadoId].FirstOrDefault() }))
                                                                .ToLookup(c => c.IdPai);
        }

        public override IEnumerable<ProdutoEServico> Map(IEnumerable<object[]> allObjs)
        {
            var produtosEServicos = new List<ProdutoEServico>();

            // All child collections are built from the full row set, including rows that the
            // Descricao filter below later drops.
            var composicoes = MapComposicoes(allObjs);
            var medicamentos = MapMedicamentos(allObjs);
            var combustiveis = MapCombustiveis(allObjs);
            var seriais = MapProdutosSeriais(allObjs);
            var grades = MapProdutosGrades(allObjs);
            var ncms = MapCodigosFiscaisTributarios(allObjs);
            var informacoesCamposPersonalizados = MapCamposPersonalizados(allObjs);

            // Rows whose ProdutoEServico has a null or empty Descricao are dropped, then rows are
            // grouped by product Id and only the first row of each group is kept; for example,
            // three rows for Id 7, one per joined child, yield a single product. The cast throws
            // if element 0 is not a ProdutoEServico.
            var agrupados = allObjs.Where(produtoServico => !string.IsNullOrEmpty(((ProdutoEServico)produtoServico[0]).Descricao))
                                   .GroupBy(produtoServico => ((ProdutoEServico)produtoServico[0]).Id)
                                   .Select(x => x.FirstOrDefault());

            // Products are built concurrently, so the order of the returned list does not follow
            // the row order and can differ between calls.
            Parallel.ForEach(agrupados, objs =>
            {
                var produtoServico = objs.To<ProdutoEServico>();

                produtoServico.TipoItem = objs.To<TipoItem>();
                produtoServico.GeneroItem = objs.To<GeneroItem>();
                // Linear scan by NcmId, giving null when no fiscal code has that Id; the same list
                // is also handed whole to the service mapping.
                produtoServico.Ncm = ncms.FirstOrDefault(n => n.Id == produtoServico.NcmId);
                produtoServico.Produto = MapProduto(objs.To<Produto>(), composicoes, medicamentos, combustiveis);
                produtoServico.Servico = MapServico(objs.To<Servico>(), ncms);
                produtoServico.ProdutoEServicoEmpresa = MapProdutoServicoEmpresa(objs.To<ProdutoEServicoEmpresa>(), MapProdutoEmpresa(objs.To<ProdutoEmpresa>(), seriais, grades), objs.To<ServicoEmpresa>());
                // An ILookup returns an empty sequence for an absent key, so a product without
                // custom-field entries gets an empty list rather than null.
                produtoServico.InformacoesCamposPersonalizados = informacoesCamposPersonalizados[produtoServico.Id].ToList();

                // List<T>.Add is not thread-safe, so the lock serializes the adds coming from the
                // parallel iterations.
                lock (produtosEServicos)
                {
                    produtosEServicos.Add(produtoServico);
                }
            });

            return produtosEServicos;
        }
    }
}
