/*
 * Handles CFOP relations: reads them from a spreadsheet path, derives them from the CFOPs found on
 * the purchase notes, or exports them to a spreadsheet.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using TalriBex.ServiceDfe.Services.Interfaces;
using TalriBex.Xml.Framework.Context;

namespace TalriBex.ServiceDfe.Services
{
    public class RelacaoCfopArquivoService : IRelacaoCfopArquivoService
    {
        private readonly XmlDfeContext _xmlDfeContext;
        private readonly ExcelContext _excelContext;

        public RelacaoCfopArquivoService(XmlDfeContext xmlDfeContext, ExcelContext excelContext)
        {
            _xmlDfeContext = xmlDfeContext;
            _excelContext = excelContext;
        }
        
        public async Task<IEnumerable<RelacaoCfop>> ObterRelacaoArquivoCfop(string diretorioArquivo)
        {
            return await Task.FromResult(_excelContext.Obter<RelacaoCfop>(diretorioArquivo));
        }

        public async Task<IEnumerable<RelacaoCfop>> ObterRelacaoCfop()
        {
            // Grouping by CFOP and keeping the key gives each code once; items with 5102, 5102 and
            // 5405 produce two relations. Only CfopSaida is filled.
            return await Task.FromResult(_xmlDfeContext.ObterNotasDeCompra().SelectMany(n => n.InfNFe.Det)
                .GroupBy(d => d.Prod.CFOP)
                .Select(d => d.Key)
                .Select(cfop => new RelacaoCfop
                {
                    CfopSaida = cfop
                }).ToList());
        }

        public async Task ExportarRelacaoCfop(string diretorio, IEnumerable<RelacaoCfop> relacoes)
        {
           // The synchronous export runs on a thread-pool thread through Task.Run.
           await Task.Run(() => _excelContext.Exportar(diretorio, relacoes));
        }

    }
}
