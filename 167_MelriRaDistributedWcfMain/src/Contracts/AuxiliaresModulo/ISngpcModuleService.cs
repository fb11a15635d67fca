namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using Application.Main.Dto.Auxiliares.Sngpcs;
    using Application.Main.Dto.Exceptions;
    using Core.Attributes;
    using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.Sngpcs;

    [ServiceContract]
    [Protected]
    public interface ISngpcModuleService : ICrudService<ReceitaDto>, IHybridService<ReceitaDto>, IPesquisarAtivos, IAtualizar<ReceitaDto>,
        IPesquisarInativos, IAdicionar<ReceitaDto>
    {
        /// <summary>
        /// Gerar arquivo xml
        /// </summary>
        /// <param name="gerarArquivoSngpcDto">Dados para gerar o arquivo</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ResumoSngpcDto> GerarArquivo(GerarArquivoSngpcDto gerarArquivoSngpcDto);

        /// <summary>
        /// Gerar Inventario
        /// </summary>
        /// <param name="gerarInventarioSngpcDto">Dados para gerar o arquivo</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> GerarInventario(GerarInventarioSngpcDto gerarInventarioSngpcDto);

        /// <summary>
        /// Obter balanço aquisição de medicamento para o livro definitivo
        /// </summary>
        /// <param name="pesquisaBalancoAquisicaoMedicamentoDto">Dados para obter o balanço de aquisição de medicamento</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<BalancoAquisicaoMedicamentoLivroDefinitivoDto> ObterBalancoAquisicaoMedicamentoLivroDefinitivo(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto);

        /// <summary>
        /// Obter balanço aquisição de medicamento para conferência
        /// </summary>
        /// <param name="pesquisaBalancoAquisicaoMedicamentoDto">Dados para obter o balanço de aquisição de medicamento</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<BalancoAquisicaoMedicamentoParaConferenciaDto> ObterBalancoAquisicaoMedicamentoParaConferencia(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto);

        /// <summary>
        /// Obter balanço aquisição de medicamento para conferência sem a classe terapêutica
        /// </summary>
        /// <param name="pesquisaBalancoAquisicaoMedicamentoDto">Dados para obter o balanço de aquisição de medicamento</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<BalancoAquisicaoMedicamentoParaConferenciaDto> ObterBalancoAquisicaoMedicamentoParaConferenciaSemClasseTerapeutica(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto);

        /// <summary>
        /// Obter balanço venda de medicamento para o livro definitivo
        /// </summary>
        /// <param name="pesquisaBalancoAquisicaoMedicamentoDto">Dados para obter o balanço de venda de medicamento</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<BalancoVendaMedicamentoLivroDefinitivoDto> ObterBalancoVendaMedicamentoLivroDefinitivo(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto);

        /// <summary>
        /// Salvar arquivo wssngpc
        /// </summary>
        /// <param name="dto">Dto com informações do arquivo</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SalvarArquivoSngpc(ArquivoSngpcDto dto);

        /// <summary>
        /// Obter arquivos pela data
        /// </summary>
        /// <param name="dataInicial">Data Inicial</param>
        /// <param name="dataFinal">Data Final</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ArquivoSngpcDto>> PesquisarPorDataTransmissao(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Obter relação notificação de receita
        /// </summary>
        /// <param name="pesquisaBalancoAquisicaoMedicamentoDto">Dados para obter o balanço de venda de medicamento</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<BalancoVendaMedicamentoLivroDefinitivoDto> ObterRelacaoNotificacaoReceita(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto);
    }
}
