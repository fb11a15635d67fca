using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    /// <summary>
    /// Accounting file export: generate, email, and check that electronic fiscal documents have
    /// XML.
    /// </summary>
    public interface IGeradorArquivoContabilidadeAppService
    {
        /// <summary>
        /// Envia todos os arquivos de contabilidade de uma vez
        /// </summary>
        Task<IEnumerable<string>> EnviarEmail(GeradorArquivoContabilidadeDto geradorArquivoContabilidadeDto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Exporta o arquivo de acordo com o tipo que foi selecionado
        /// </summary>
        Task<IEnumerable<string>> ExportarArquivo(ParametrosArquivoContabilidadeDto dto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Obter parametros default para exportar arquivo
        /// </summary>
        ParametrosArquivoContabilidadeDto ObterParametrosExportarArquivoDto(string idEmpresa);
        /// <summary>
        /// Validar xml de documentos fiscais eletonicos
        /// </summary>
        Task<IEnumerable<MovimentacaoSemXmlDto>> ValidarXmlDocumentoFiscaisEletronicos(System.DateTime data, string idEmpresa);
        /// <summary>
        /// Resumo por Origem e Situaão do movimento da nota fiscal
        /// </summary>
        Task<IEnumerable<CodigoDescricaoValorDto>> ResumoPorOrigemESituacao(System.DateTime data, string idEmpresa);
    }
}
