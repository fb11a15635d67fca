/*
 * Declares the service contract for person-oriented reports: birthdays, person lists filtered by
 * state, municipality, price table, neighbourhood or segmentation, defaulting clients, a person's
 * history, commissions, ABC curves, technician services, clients who stopped buying, custom-field
 * searches, credit and cashback items and optical records. Most operations return a Task and run
 * asynchronously; the three credit listings are synchronous and take no arguments. Every operation
 * declares ApplicationServiceError as its fault detail, which a WCF client receives as
 * FaultException<ApplicationServiceError>.
 */
#region Usings

using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

#endregion Usings

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [ProtectedAttribute]
    public interface IPessoaRelatorioModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AniversarianteDto>> ObterAniversariantes(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoPessoa, CodigoDescricaoDto ordenacao);

        /// <summary>
        /// This and the municipality query both take an int IBGE code, but under different
        /// parameter names, codigoIbge and codigoIbgeMunicipio, which also gives them different
        /// element names on the wire.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaRelatorioDto>> ObterPessoasPorUfETipoCadastro(TipoPessoaCadastro tipoPessoa, int codigoIbge, bool ativo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaRelatorioDto>> ObterPessoasPorMunicipioETipoCadastro(TipoPessoaCadastro tipoPessoa, int codigoIbgeMunicipio, bool ativo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaRelatorioDto>> ObterPessoasPorTabelaPrecoETipoCadastro(TipoPessoaCadastro tipoPessoa, string tabelaPrecoReferencia, bool ativo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaRelatorioDto>> ObterPessoasPorBairroETipoCadastro(TipoPessoaCadastro tipoPessoa, string bairro, bool ativo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaRelatorioDto>> ObterPessoasPorTipoSegmentacaoETipoCadastro(TipoPessoaCadastro tipoPessoa, string tipoSegmentacaoReferencia, bool ativo);

        /// <summary>
        /// Here the TipoPessoaCadastro argument is named tipoPessoaCadastro and a separate int
        /// tipoPessoa is added, so tipoPessoa does not have the same type or meaning as in the
        /// other calls of this contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaRelatorioDto>> ObterPessoasPorTipoCadastro(TipoPessoaCadastro tipoPessoaCadastro,
                                                                      bool ativo,
                                                                      int tipoPessoa,
                                                                      int classificacao,
                                                                      int indicadorOperacao);

        /// <summary>
        /// The default of 0 helps only callers compiling directly against this interface; a proxy
        /// generated from service metadata does not carry C# default values, so its callers must
        /// pass the number explicitly.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ClienteInadimplenteDto>> ObterClientesInadimplentes(int numeroRegistros = 0);

        /// <summary>
        /// Most criteria travel inside ParametrosRelatorioHistoricoPessoaDto, but the date range
        /// and origin are separate parameters, and the result is a single HistoricoPessoaDto rather
        /// than a list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<HistoricoPessoaDto> ObterHistoricoPessoa(ParametrosRelatorioHistoricoPessoaDto parametros, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto origem);

        /// <summary>
        /// situacao is a plain int here, while ServicosTecnico passes its situation as a
        /// CodigoDescricaoDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelatorioComissaoDto>> ObterComissaoPorPeriodoColaboradorESituacao(string pessoaReferencia, int situacao, DateTime dataInicial, DateTime dataFinal, bool filtrarPorDataRecebimento, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ClienteCurvaAbcDto>> ObterCurvaAbcClientes(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// origem is an int here but a CodigoDescricaoDto in ObterHistoricoPessoa, so the same name
        /// takes different types across operations.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ServicosPorTecnicoDto>> ServicosTecnico(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, int origem, CodigoDescricaoDto situacaoMovimentacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PessoaDto> ObterPessoa(string pessoaReferencia);

        /// <summary>
        /// Two variants follow: this one takes a day count and seller, the next an explicit date
        /// range plus seller, municipality code and neighbourhood.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaRelatorioDto>> ClientesQueDeixaramDeComprar(int dias, string vendedorReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaRelatorioDto>> ClientesQueDeixaramDeComprarPeriodo(DateTime dataInicial, DateTime dataFinal, string vendedorReferencia, int municipio, string bairro);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaRelatorioDto>> PesquisarInformacaoCampoPersonalizado(string informacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaRelatorioDto>> ObterColaboradoresIndustria(DateTime dataInicial, DateTime dataFinal, int tipoColaboradorIndustria);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ClienteCurvaAbcDto>> ObterCurvaAbcClientesPorTipoTributacao(CodigoDescricaoDto origemMovimentacao, DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// The product variant returns ClienteCurvaAbcProdutoDto and adds product, brand and
        /// subgroup references plus an int ordenacao; its origin selector is the third parameter,
        /// whereas the tax-type variant puts it first.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ClienteCurvaAbcProdutoDto>> ObterCurvaAbcClientesPorProduto(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto origemMovimentacao, string produtoServicoReferencia, string marcaReferencia, string subGrupoReferencia, int ordenacao);

        /// <summary>
        /// These three are synchronous operations: the implementation must build and return the
        /// whole list before the reply is sent, unlike the Task-based operations.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ItemCreditoDebitoCashbackDto> ObterItensCreditoDebitoCashback();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ItemCreditoDebitoClienteDto> ObterItensCreditoDebito();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<CreditoServicoRelatorioDto> ObterPessoasComCreditoServicos();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<InformacaoOticaDto>> ObterInformacoesOticas(string pessoaReferencia);

        /// <summary>
        /// Unlike ObterInformacoesOticas, which filters by person, this filters by prescriber
        /// reference within a date range; both return InformacaoOticaDto rows.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<InformacaoOticaDto>> ObterPrescricoesOticas(string prescritorReferencia, DateTime dataInicial, DateTime dataFinal);
    }
}
