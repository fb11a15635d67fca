/*
 * Declares the WCF contract for ObjetoDto records over the generic CRUD and reference-based add
 * and update interfaces. Four history operations share one shape: an ObjetoDto and a DateTime
 * range in, a typed history list out. The rest look objects up by a person reference, a list of
 * references or a single reference, list objects with no arguments, and return a bool from a plate
 * string and an object reference.
 */
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;


namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [ProtectedAttribute]
    public interface IObjetoModuleService :
        ICrudService<ObjetoDto>,
        IReferenciaAtualizarService<ObjetoDto>, IReferenciaAdicionarService<ObjetoDto>
    {
        /// <summary>
        /// The full ObjetoDto, not a reference string, is serialized into each request; the
        /// contract does not check that dataInicial precedes dataFinal.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<HistoricoTecnicoObjetoDto> ObterHistoricosTecnicoObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<HistoricoProdutoServicoObjetoDto> ObterHistoricosServicoObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<HistoricoProdutoServicoObjetoDto> ObterHistoricosProdutoObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<HistoricoDavOsObjetoDto> ObterHistoricosDavOsObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ObjetoDto>> ObterObjetosPorPessoa(string pessoaReferencia);

        /// <summary>
        /// Takes many references in one request and returns MovimentacaoObjetoDto, unlike
        /// ObterObjetoPorReferencia, which returns ObjetoDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<MovimentacaoObjetoDto> ObterObjetosParaMovimentacao(IEnumerable<string> objetosReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ObjetoDto> ObterObjetosAtivosLocacao();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ObjetoDto ObterObjetoPorReferencia(string objetoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool VeiculoJaCadastrado(string placa, string objetoReferencia);
    }
}
