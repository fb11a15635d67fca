using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    [ServiceContract]
    [Protected]
    public interface IPesquisarAtivos
    {
        #region Métodos de Nível API

        /// <summary>
        ///     Metodo responsável por Pesquisar na base de dados os registros ATIVOS .
        /// </summary>
        /// <param name="informacao">coluna que representa , informação que deverá constar em alguma das colunas do resultado.</param>
        /// <param name="pagina">Número da página que deve ser buscada</param>
        /// <param name="tamanho">Tamanho da página que deve ser buscada</param>
        /// <returns>PaginaEntityDto.</returns>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho);

        #endregion
    }
}
