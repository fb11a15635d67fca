/*
 * Assembles TributacaoPisCofins records from joined result rows, each carrying four linked parts:
 * PIS and COFINS, each for entrada and saida. The shared CstPisCofins set is extracted first. Each
 * part projection then pulls its own objects from the same rows and attaches CSTs through its Map.
 * Only after that does the loop build one parent per row and wire the four parts to it by Id. Rows
 * are not deduplicated here, so each row gives one parent object.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionTributacaoPisCofins : MapperProjection<TributacaoPisCofins>
    {
        private readonly Base.TributacoesFederais.MapperProjectionCstPisCofins _mapperProjectionCstPisCofins;
        private readonly Base.TributacoesFederais.MapperProjectionTributacaoPisEntrada _mapperProjectionTributacaoPisEntrada;
        private readonly Base.TributacoesFederais.MapperProjectionTributacaoPisSaida _mapperProjectionTributacaoPisSaida;
        private readonly Base.TributacoesFederais.MapperProjectionTributacaoCofinsEntrada _mapperProjectionTributacaoCofinsEntrada;
        private readonly Base.TributacoesFederais.MapperProjectionTributacaoCofinsSaida _mapperProjectionTributacaoCofinsSaida;

        public MapperProjectionTributacaoPisCofins()
        {
            _mapperProjectionCstPisCofins = new Base.TributacoesFederais.MapperProjectionCstPisCofins();
            _mapperProjectionTributacaoPisEntrada = new Base.TributacoesFederais.MapperProjectionTributacaoPisEntrada();
            _mapperProjectionTributacaoPisSaida = new Base.TributacoesFederais.MapperProjectionTributacaoPisSaida();
            _mapperProjectionTributacaoCofinsEntrada = new Base.TributacoesFederais.MapperProjectionTributacaoCofinsEntrada();
            _mapperProjectionTributacaoCofinsSaida = new Base.TributacoesFederais.MapperProjectionTributacaoCofinsSaida();
        }
        public override IEnumerable<TributacaoPisCofins> Map(IEnumerable<object[]> allObjs)
        {
            var tributacoesPisCofins = new List<TributacaoPisCofins>();

            // Materialized once so the same CST list is handed to all four part mappers instead of
            // the extraction being re-run for each of them.
            var cstsPisCofins = _mapperProjectionCstPisCofins.Get(allObjs).ToList();
            // Each PIS entrada object is passed through Map together with the CST list; ToList
            // stores the results so the per-row lookups below search a fixed list rather than
            // repeat the projection.
            var tributacoesPisEntrada = _mapperProjectionTributacaoPisEntrada.Get(allObjs)
              .Select(tributacaoPisEntrada => _mapperProjectionTributacaoPisEntrada.Map(tributacaoPisEntrada, cstsPisCofins)).ToList();
            var tributacoesPisSaida = _mapperProjectionTributacaoPisSaida.Get(allObjs)
              .Select(tributacaoPisSaida => _mapperProjectionTributacaoPisSaida.Map(tributacaoPisSaida, cstsPisCofins)).ToList();
            var tributacoesCofinsEntrada = _mapperProjectionTributacaoCofinsEntrada.Get(allObjs)
              .Select(tributacaoCofinsEntrada => _mapperProjectionTributacaoCofinsEntrada.Map(tributacaoCofinsEntrada, cstsPisCofins)).ToList();
            var tributacoesCofinsSaida = _mapperProjectionTributacaoCofinsSaida.Get(allObjs)
              .Select(tributacaoCofinsSaida => _mapperProjectionTributacaoCofinsSaida.Map(tributacaoCofinsSaida, cstsPisCofins)).ToList();

            // allObjs is enumerated again here, after the Get calls above, so the source must
            // support multiple passes.
            foreach (var objs in allObjs)
            {
                var tributacaoPisCofins = objs.To<TributacaoPisCofins>();

                // Each link is a linear FirstOrDefault scan; for example, if
                // TributacaoPisEntradaId is 7 and no PIS entrada with Id 7 came back in the rows,
                // the property is left null.
                tributacaoPisCofins.TributacaoPisEntrada = tributacoesPisEntrada.FirstOrDefault(x => x.Id == tributacaoPisCofins.TributacaoPisEntradaId);
                tributacaoPisCofins.TributacaoPisSaida = tributacoesPisSaida.FirstOrDefault(x => x.Id == tributacaoPisCofins.TributacaoPisSaidaId);
                tributacaoPisCofins.TributacaoCofinsEntrada = tributacoesCofinsEntrada.FirstOrDefault(x => x.Id == tributacaoPisCofins.TributacaoCofinsEntradaId);
                tributacaoPisCofins.TributacaoCofinsSaida = tributacoesCofinsSaida.FirstOrDefault(x => x.Id == tributacaoPisCofins.TributacaoCofinsSaidaId);

                tributacoesPisCofins.Add(tributacaoPisCofins);
            }

            return tributacoesPisCofins;
        }
    }
}
