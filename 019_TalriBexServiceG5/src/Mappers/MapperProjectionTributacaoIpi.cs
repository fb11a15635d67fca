/*
 * Assembles IPI taxations from joined query rows. It first extracts the enquadramento codes and
 * the IPI CSTs. It then builds the entry and exit taxations, giving each the CST list as context.
 * Finally each row becomes one TributacaoIpi linked by Id to its code and to its entry and exit
 * taxations.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.TributacoesFederais;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionTributacaoIpi : MapperProjection<TributacaoIpi>
    {
        /// <summary>
        /// The child mappers are created once in the constructor and reused across Map calls.
        /// </summary>
        private readonly MapperProjectionCodigoEnquadramentoIpi _mapperProjectionCodigoEnquadramentoIpi;
        private readonly MapperProjectionCstIpi _mapperProjectionCstIpi;
        private readonly MapperProjectionTributacaoIpiEntrada _mapperProjectionTributacaoIpiEntrada;
        private readonly MapperProjectionTributacaoIpiSaida _mapperProjectionTributacaoIpiSaida;

        public MapperProjectionTributacaoIpi()
        {
            _mapperProjectionCodigoEnquadramentoIpi = new MapperProjectionCodigoEnquadramentoIpi();
            _mapperProjectionCstIpi = new MapperProjectionCstIpi();
            _mapperProjectionTributacaoIpiEntrada = new MapperProjectionTributacaoIpiEntrada();
            _mapperProjectionTributacaoIpiSaida = new MapperProjectionTributacaoIpiSaida();
        }

        public override IEnumerable<TributacaoIpi> Map(IEnumerable<object[]> allObjs)
        {
            var tributacoesIpi = new List<TributacaoIpi>();
            var codigosEnquadramentoIpi = _mapperProjectionCodigoEnquadramentoIpi.Get(allObjs).ToList();
            var cstsIpi = _mapperProjectionCstIpi.Get(allObjs).ToList();
            // Entry and exit taxations both get the same cstsIpi list, which is turned into a list
            // once above.
            var tributacoesIpiEntrada = _mapperProjectionTributacaoIpiEntrada.Get(allObjs).Select(tributacaoIpiEntrada =>
                _mapperProjectionTributacaoIpiEntrada.Map(tributacaoIpiEntrada, new object[] {cstsIpi})).ToList();
            var tributacoesIpiSaida = _mapperProjectionTributacaoIpiSaida.Get(allObjs).Select(tributacaoIpiSaida =>
                _mapperProjectionTributacaoIpiSaida.Map(tributacaoIpiSaida, new object[] {cstsIpi})).ToList();

            // Every row is converted with no grouping by Id, so a taxation spread over several
            // rows yields several objects.
            foreach (var objs in allObjs)
            {
                var tributacaoIpi = objs.To<TributacaoIpi>();
                // FirstOrDefault leaves a link null when no extracted item has the matching Id.
                // For example, a TributacaoIpiSaidaId absent from the rows leaves
                // TributacaoIpiSaida null.
                tributacaoIpi.CodigoEnquadramentoIpi = codigosEnquadramentoIpi.FirstOrDefault(x => x.Id == tributacaoIpi.CodigoEnquadramentoIpiId);
                tributacaoIpi.TributacaoIpiEntrada = tributacoesIpiEntrada.FirstOrDefault(x => x.Id == tributacaoIpi.TributacaoIpiEntradaId);
                tributacaoIpi.TributacaoIpiSaida = tributacoesIpiSaida.FirstOrDefault(x => x.Id == tributacaoIpi.TributacaoIpiSaidaId);
                tributacoesIpi.Add(tributacaoIpi);
            }

            return tributacoesIpi;
        }
    }
}
