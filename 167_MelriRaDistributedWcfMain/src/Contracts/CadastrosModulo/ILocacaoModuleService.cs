/*
 * Declares the WCF service contract for LocacaoDto records. Its operations create and update a
 * LocacaoDto, look one up by a reference string, and list LocacaoDto or LocacaoRelatorioDto sets
 * filtered by date ranges, integer situation codes and person or object reference strings. Others
 * fetch AnexoLocacaoDto lists per reference, build a MovimentacaoDto from a LocacaoDto with its
 * PessoaDto, ItemDto and ObjetoDto collections, and read an integer sequence. A class implementing
 * it must also implement IReferenciaAtualizarService<LocacaoDto>. Every operation declares
 * ApplicationServiceError as a fault, so clients can catch FaultException<ApplicationServiceError>
 * as a typed failure.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [ProtectedAttribute]
    public interface ILocacaoModuleService : IReferenciaAtualizarService<LocacaoDto>
    {
        /// <summary>
        /// The parameter is named reserva but carries a LocacaoDto, the same type returned; the
        /// Task return runs the work asynchronously on the service while remaining one
        /// request/reply operation for the client.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<LocacaoDto> AdicionarLocacao(LocacaoDto reserva);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<LocacaoDto> AtualizarLocacao(LocacaoDto reserva);

        /// <summary>
        /// Synchronous and takes only the reference string; the contract sets no result for an
        /// unknown or null reference, leaving that to the implementation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        LocacaoDto ObterLocacaoReferencia(string locacaoReferencia);

        /// <summary>
        /// situacaoLocacao is a plain int, not an enum, so the contract accepts any value and the
        /// meaning of each code lives in the implementation.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<LocacaoDto>> ObterLocacoesAtivas(PesquisaDto pesquisa, int situacaoLocacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoLocacaoDto>> ObterImagens(string locacaoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoLocacaoDto>> ObterArquivos(string locacaoReferencia);

        /// <summary>
        /// Both ends of the range are separate DateTime values, here and in the operations below;
        /// nothing in the contract requires dataInicial to precede dataFinal.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<LocacaoRelatorioDto>> ObterPrevisaoInicioLocacao(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<LocacaoRelatorioDto>> ObterPrevisaoDevolucaoLocacao(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<LocacaoRelatorioDto>> ObterLocacoesPorDataRelatorio(DateTime dataInicial, DateTime dataFinal, int situacaoLocacao, string pessoaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<LocacaoDto> ObterLocacoesFinalizadas(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// The argument order here is reference then int, the reverse of
        /// ObterLocacoesPorDataRelatorio, which takes the int situation before the person
        /// reference; callers must match each signature separately.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<LocacaoDto> ObterLocacoesPorPessoaData(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, int situacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<LocacaoRelatorioDto> ObterLocacoesPorObjeto(DateTime dataInicial, DateTime dataFinal, int situacao, string objetoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<LocacaoDto> ObterLocacoesEmAtividadePorObjeto(string objetoReferencia);

        /// <summary>
        /// All four arguments, including both collections, are serialized into one request, and a
        /// single MovimentacaoDto comes back.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> GerarDavOsLocacao(LocacaoDto locacao, PessoaDto pessoa, IEnumerable<ItemDto> itens, IEnumerable<ObjetoDto> objetos);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        int ObterSequenciaLocacao();
    }
}
