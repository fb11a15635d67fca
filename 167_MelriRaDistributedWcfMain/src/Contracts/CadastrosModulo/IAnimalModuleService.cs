/*
 * Declares the WCF service contract for AnimalDto records. It joins the inherited generic
 * operations with queries keyed by string references, DateTime ranges and CodigoDescricaoDto
 * filters. Nine of the twelve added operations return tasks and the rest answer synchronously,
 * which WCF treats alike on the wire. Each one lists ApplicationServiceError as its fault
 * contract.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    using Application.Core.Cadastros.Animais.Interfaces;
    using global::MelriRa.Distributed.Wcf.Core.Attributes;
    using MelriRa.Distributed.Wcf.Core.Contracts;
    using MelriRa.Application.Main.Dto.Cadastros.Animais;
    using MelriRa.Application.Main.Dto.Exceptions;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using Application.Main.Dto.Auxiliares.Agendamentos;
    using Infrastructure.Crosscutting.Service.ApiDistancia.Classes;
    using Infrastructure.Crosscutting.Dto;
    using Infrastructure.Crosscutting.Dto.Relatorios;

    [ServiceContract]
    [ProtectedAttribute]
    public interface IAnimalModuleService : ICrudService<AnimalDto>, IHybridService<AnimalDto>, IPesquisarAtivos, IAtualizar<AnimalDto>, IPesquisarInativos, IAdicionar<AnimalDto>, IReferenciaAdicionarService<AnimalDto>, IReferenciaAtualizarService<AnimalDto>
    {
        /// <summary>
        /// DataContractSerializer sends both DateTime bounds with their DateTimeKind, and a Local
        /// value is read back in the receiving machine's local time. Clients and servers in
        /// different zones can therefore see a shifted range.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AgendamentoDto>> PesquisarAgendamentoPorAnimal(System.DateTime dataInicial, System.DateTime dataFinal, string animalReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoAnimalDto>> ObterImagens(string animalReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoAnimalDto>> ObterArquivos(string animalReferencia);

        /// <summary>
        /// Across a WCF call the argument is a serialized copy, so the caller must use the returned
        /// AnimalDto to see anything the operation filled in.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        AnimalDto PreencherVacinasConsultas(AnimalDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnimalDto>> PesquisarPorPessoa(string pessoaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<AnimalRelatorioDto> ObterAnimais(string especieReferencia, string racaReferencia);
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<AnimalDto> ObterAnimal(string animalReferencia);

        /// <summary>
        /// The sort choice comes as a CodigoDescricaoDto rather than an enum, as does aplicada in
        /// ObterVacinacoes, so the accepted codes are defined by the implementation and not by this
        /// contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnimalAniversarianteDto>> ObterAniversariantes(System.DateTime dataInicial, System.DateTime dataFinal, CodigoDescricaoDto ordenacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<VacinacaoRelatorioDto>> ObterVacinacoes(string animalReferencia, System.DateTime dataInicial, System.DateTime dataFinal, CodigoDescricaoDto aplicada);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ConsultaRelatorioDto>> ObterConsultas(string animalReferencia, System.DateTime dataInicial, System.DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnimalDto>> ObterAnimaisPorPessoa(string pessoaReferencia);

        /// <summary>
        /// The method returns nothing but is not marked one-way, so the client still waits for the
        /// reply and can receive an ApplicationServiceError fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SetarAnimalEdicao(string animalReferencia);
    }
}
