using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.ServiceDfe.Objects.UnidadesMedidas;
using TalriBex.ServiceDfe.Services.Interfaces;
using TalriBex.Xml.Framework.Context;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceDfe.Services
{
    /// <summary>
    /// Builds the unit-of-measure catalogue from the commercial unit (uCom) of every product line
    /// in the purchase, sale, consumer and coupon documents held by the context.
    /// </summary>
    public class UnidadeMedidaService : IUnidadeMedidaService
    {
        private readonly XmlDfeContext _xmlDfeContext;

        #region Construtores

        public UnidadeMedidaService(XmlDfeContext xmlDfeContext)
        {
            _xmlDfeContext = xmlDfeContext;
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        ///     Obtém a lista de unidades de medida dos arquivos xml do contexto.
        /// </summary>
        /// <returns>A lista de unidade de medida com a relação feita pelo padrão do zenrizo.</returns>
        public async Task<IEnumerable<UnidadeMedida>> ObterListaDeUnidadesDeMedida()
        {
            var scNfEntrada = _xmlDfeContext.ObterNotasDeCompra();
            // Both flags are passed as true; their meaning lives in XmlDfeContext.
            var scNfe = _xmlDfeContext.ObterNfes(true, true);
            var scNfce = _xmlDfeContext.ObterNfces();
            var cfe = _xmlDfeContext.ObterCfes();
            var dsNfeEntrada = scNfEntrada.SelectMany(n => n.InfNFe.Det).Select(d => d.Prod).ToList();
            var dsNfe = scNfe.SelectMany(n => n.InfNFe.Det).Select(d => d.Prod).ToList();
            var dsNfce = scNfce.SelectMany(n => n.InfNFe.Det).Select(d => d.Prod).ToList();
            var dsCfe = cfe.SelectMany(c => c.InfCFe.Det).Select(d => d.Prod).ToList();
            // Duplicates across and within sources are kept here; ProcessarUnidadesDeMedida
            // removes them.
            var siglasUnidadesMedida = dsNfeEntrada.Select(p => p.uCom)
                .Concat(dsNfe.Select(p => p.uCom).ToList())
                .Concat(dsNfce.Select(p => p.uCom).ToList())
                .Concat(dsCfe.Select(p => p.uCom));
            // The work runs synchronously; the result is only wrapped in a completed task.
            return await Task.FromResult(ProcessarUnidadesDeMedida(siglasUnidadesMedida));
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        ///     Processa as unidades de medida, criando uma unidade de medida a partir da relação feita no padrão zenrizo.
        /// </summary>
        /// <param name="siglasUnidadesMedida">As siglas das unidades de medida dos produtos.</param>
        /// <returns>as unidades de medida processadas.</returns>
        private IEnumerable<UnidadeMedida> ProcessarUnidadesDeMedida(IEnumerable<string> siglasUnidadesMedida)
        {
            // Captured by the lambda below, so ids run 1, 2, 3 in first-seen order of the
            // surviving abbreviations and restart at 1 on every call.
            var id = 0;
            // Grouping is case-sensitive and exact, so "UN" and "un" become separate entries.
            // Abbreviations whose lookup yields a null key are dropped before an id is taken, so
            // ids have no gaps. ToList fixes the ids once; without it each enumeration would keep
            // incrementing the counter.
            return siglasUnidadesMedida.GroupBy(s => s)
                .Select(s => s.Key)
                .Select(sigla => new {sigla, relacaoUnidadeMedida = RelacaoUnidadeMedida.ObterRelacaoUnidadeMedida(sigla)})
                .Where(a => a.relacaoUnidadeMedida.Key.IsNotNull())
                .Select(a => new UnidadeMedida(id += 1, a.relacaoUnidadeMedida))
                .ToList();
        }

        #endregion
    }
}
