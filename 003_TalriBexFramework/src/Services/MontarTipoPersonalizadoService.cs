/*
 * Loads custom-type records through the custom-type app service and projects each into a domain
 * TipoPersonalizado wrapped in Persistent with the record's Id. It also saves such lists to the
 * generic write repository and then loads them into InformacaoSalva. On the save path, each domain
 * object is converted to TipoPersonalizadoModulo, which supplies the module-level fields that
 * become TipoPersonalizadoDb rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.CamposPersonalizados;
using TalriBex.Framework.Projections.Pessoas;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace TalriBex.Framework.Services
{
    public class MontarTipoPersonalizadoService : IMontarTipoPersonalizadoService
    {
        private readonly ITipoPersonalizadoAppService _tipoPersonalizadoAppService;
        private readonly IRepositoryWrite<TipoPersonalizado> _tipoPersonalizadoRepositoryWrite;

        public MontarTipoPersonalizadoService(ITipoPersonalizadoAppService tipoPersonalizadoAppService, IRepositoryWrite<TipoPersonalizado> tipoPersonalizadoRepositoryWrite)
        {
            _tipoPersonalizadoAppService = tipoPersonalizadoAppService;
            _tipoPersonalizadoRepositoryWrite = tipoPersonalizadoRepositoryWrite;
        }

        private TipoPersonalizado RetornaObjetoTipoPersonalizado(TipoPersonalizadoConversao tipoPersonalizadoConversao)
        {
            return TipoPersonalizadoProjection.RetornaObjetoTipoPersonalizado(tipoPersonalizadoConversao);
        }

        public async Task<IEnumerable<Persistent<TipoPersonalizado>>> MontarListaTiposPersonalizados()
        {
            var tiposPersonalizados = await _tipoPersonalizadoAppService.ObterListaDeTiposPersonalizados();
            IEnumerable<Persistent<TipoPersonalizado>> tiposPersonalizadosDomain = Enumerable.Empty<Persistent<TipoPersonalizado>>();
            // ToList inside the task forces the projection to finish on the pool thread before the
            // captured variable is returned. An empty source yields an empty list rather than
            // null.
            await Task.Factory.StartNew(() =>
            {
                tiposPersonalizadosDomain = tiposPersonalizados.Select(MontarTipoPersonalizadoDomain).ToList();
            });

            return tiposPersonalizadosDomain;
        }

        public async Task SalvarListaTiposPersonalizados(IEnumerable<Persistent<TipoPersonalizado>> tiposPersonalizados)
        {
            // Empty input returns before the repository or InformacaoSalva is touched. The input
            // is enumerated several times below, so a lazy source is evaluated again on each pass.
            if (!tiposPersonalizados.Any())
                return;

            // The insert is awaited before the cache load, so if it throws, InformacaoSalva is not
            // loaded.
            await _tipoPersonalizadoRepositoryWrite.AddAsync(tiposPersonalizados.Select(p => p.Obj));

            InformacaoSalva.Init().CarregarTiposPersonalizados(tiposPersonalizados
                .Select(persistent => new { persistent, tipoPersonalizadoModulo = persistent.Obj.To<TipoPersonalizadoModulo>() })
                .Select(b =>
            new TipoPersonalizadoDb(
                b.tipoPersonalizadoModulo.Id.ToString(),
                b.persistent.Identificador,
                b.tipoPersonalizadoModulo.DataInclusao,
                b.tipoPersonalizadoModulo.Versao,
                b.tipoPersonalizadoModulo.Ativo,
                b.tipoPersonalizadoModulo.Descricao,
                b.tipoPersonalizadoModulo.TipoValor.Codigo,
                b.tipoPersonalizadoModulo.CodigoModulo,
                b.tipoPersonalizadoModulo.TipoValor.Codigo
                )).ToList());
        }

        private Persistent<TipoPersonalizado> MontarTipoPersonalizadoDomain(TipoPersonalizadoConversao tipoPersonalizadoConversao)
        {
            // Wraps the projected domain object together with the Id of the conversion record.
            return new Persistent<TipoPersonalizado>(tipoPersonalizadoConversao.Id, RetornaObjetoTipoPersonalizado(tipoPersonalizadoConversao));
        }

    }
}
