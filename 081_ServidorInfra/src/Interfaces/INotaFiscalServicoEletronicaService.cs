/*
 * Declares a component-file update plus two operations whose PessoaDto parameter defaults to null,
 * so callers may omit it; one is asynchronous returning a string.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Servidor.Infra.Interfaces
{
    public interface INotaFiscalServicoEletronicaService
    {
        void AtualizarArquivosDoComponente();
        Task<string> ObterParametrosNotaFiscalServicoEletronicaAsync(PessoaDto pessoaDto = null);
        string AtualizarMunicipiosAmbienteNacional(PessoaDto pessoaDto = null);
    }
}
