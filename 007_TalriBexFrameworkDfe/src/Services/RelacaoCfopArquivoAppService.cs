/*
 * Connects the CFOP relation file service to callers that use RelacaoCfopConversao items, with
 * RelacaoCfopProjection converting in each direction. Both read methods apply the same
 * model-to-conversion projection and differ only in which service call supplies the data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkDfe.Projections.Movimentacoes;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class RelacaoCfopArquivoAppService : IRelacaoCfopArquivoAppService
    {
        private readonly IRelacaoCfopArquivoService _relacaoCfopArquivoService;

        public RelacaoCfopArquivoAppService(IRelacaoCfopArquivoService relacaoCfopArquivoService)
        {
            _relacaoCfopArquivoService = relacaoCfopArquivoService;
        }

        /// <summary>
        /// Reads from the file at diretorioArquivo, while the parameterless overload asks the
        /// service for its relation without a path.
        /// </summary>
        public async Task<IEnumerable<RelacaoCfopConversao>> ObterRelacaoArquivoCfop(
            IEnumerable<int> cfops, string diretorioArquivo)
        {
            var relacoesCfop = await _relacaoCfopArquivoService.ObterRelacaoArquivoCfop(diretorioArquivo);
            return RelacaoCfopProjection.ProjectRelacaoCfopListModelAsConversao(relacoesCfop);
        }

        public async Task<IEnumerable<RelacaoCfopConversao>> ObterRelacaoArquivoCfop()
        {
            var relacoesCfop =  await _relacaoCfopArquivoService.ObterRelacaoCfop();
            return RelacaoCfopProjection.ProjectRelacaoCfopListModelAsConversao(relacoesCfop);
        }

        /// <summary>
        /// Converts the items back to models before the service writes them under diretorio.
        /// </summary>
        public async Task ExportarRelacaoCfop(string diretorio, IEnumerable<RelacaoCfopConversao> relacoes) =>
            await _relacaoCfopArquivoService.ExportarRelacaoCfop(diretorio,
                RelacaoCfopProjection.ProjectRelacaoCfopListConversaoAsModel(relacoes));
    }
}
