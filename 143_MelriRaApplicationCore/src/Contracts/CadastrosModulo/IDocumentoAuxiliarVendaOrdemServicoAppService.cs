/*
 * Declares the service-order auxiliary document service. It inherits the same add, update and
 * effect contracts as IDocumentoAuxiliarVendaAppService. It adds queries and uploads for
 * attachments keyed by a document reference plus an object or animal reference, and a status
 * change.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IDocumentoAuxiliarVendaOrdemServicoAppService : IMovimentacaoAppService<MovimentacaoDto>, IAdicionarMovimentacaoEmpresaAppService<MovimentacaoDto>, IAtualizarMovimentacaoEmpresaAppService<MovimentacaoDto>, IEfetivarMovimentacaoEmpresaAppService<MovimentacaoDto>
    {
        Task<IEnumerable<MovimentacaoDto>> ObterOrdemServico(PesquisaDto pesquisa, string empresaReferencia);
        Task<IEnumerable<AnexoObjetoDto>> ObterImagens(string davOsReferencia, string objetoReferencia);
        Task<IEnumerable<AnexoObjetoDto>> ObterArquivos(string davOsReferencia, string objetoReferencia);
        Task<IEnumerable<ImagemAnimalDto>> ObterImagensAnimal(string davOsReferencia, string animalReferencia);
        /// <summary>
        /// The only synchronous member here. It returns nothing and works directly on the passed
        /// MovimentacaoDto.
        /// </summary>
        void SalvarTipoAnexo(MovimentacaoDto dto);
        /// <summary>
        /// Receives the raw image bytes and the extension as separate arguments, and asynchronously
        /// returns a string.
        /// </summary>
        Task<string> SalvarAnexoImagemObjeto(string davOsReferencia, string objetoReferencia, string fotoId, byte[] imagem, string extensao);
        Task<IEnumerable<AnexoObjetoDto>> ObterResumoImagens(string davOsReferencia, string objetoReferencia);
        Task<AnexoObjetoDto> ObterImagemObjeto(string davOsReferencia, string objetoReferencia, string fileName);
        /// <summary>
        /// Takes the document reference instead of a DTO and returns a MovimentacaoDto for the
        /// given status and user.
        /// </summary>
        Task<MovimentacaoDto> AlterarStatusAsync(string movimentacaoReferencia, StatusDocumentoAuxiliarOrdemServicoDto status, IUsuarioIdentity usuarioIdentity);
    }
}
