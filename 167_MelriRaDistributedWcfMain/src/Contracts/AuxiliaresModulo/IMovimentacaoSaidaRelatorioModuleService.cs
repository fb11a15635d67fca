/*
 * Declares the WCF service contract for sales and outbound-movement reports. Each operation is a
 * request-reply query that takes optional filters, such as person, seller, user, brand or line
 * references and coded origin or situation values, and returns report DTOs. Most operations take a
 * period as two dates; a few take a year or a numbering string instead. All operations except
 * TotalVendidoPorTributacao return a Task, and WCF sends the same reply message for a Task<T> as
 * for a plain T. The contract sets no session mode and marks no operation as initiating or
 * terminating, so it needs no call order and holds no state between calls.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.AuxiliaresModulo.MovimentacaoModuleService.InputParameters;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.Parameters;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    /// <summary>
    /// No Name or Namespace is set here, so WCF takes the contract name from the interface name.
    /// Renaming the interface changes the contract name that existing clients bind to.
    /// </summary>
    [ServiceContract]
    [Protected]
    public interface IMovimentacaoSaidaRelatorioModuleService
    {

        /// <summary>
        /// This is the only operation that returns its DTO directly rather than a Task. Making it
        /// async would keep the same wire message, but every implementer would have to match the
        /// new signature. The FaultContract lets the service throw
        /// FaultException&lt;ApplicationServiceError&gt; so the client receives that typed detail.
        /// Exceptions of other types do not reach the client with this detail.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Infrastructure.Crosscutting.Dto.Relatorios.TotalMovimentadoPorTributacaoDto
            TotalVendidoPorTributacao(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia, int origemMovimentacao, int situacaoMovimentacao);

        /// <summary>
        /// Operation names must stay unique within a WCF contract, and overloads are only allowed
        /// when OperationContract gives each one a distinct Name. A variant of this two-date query
        /// with more filters therefore needs its own operation name, not a C# overload.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<Infrastructure.Crosscutting.Dto.Relatorios.ComposicaoVendidaDto>> ObterComposicoesVendidas(
            DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Parameters travel as named elements of the request message. Renaming, retyping or
        /// reordering one, such as consolidado or agruparPorValorUnitario, changes the wire
        /// contract and breaks clients generated from the old one.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidos(
            DateTime dataInicial, DateTime dataFinal, Infrastructure.Crosscutting.Enum.TipoProdutoServico tipo, bool consolidado, bool agruparPorValorUnitario);

        /// <summary>
        /// This takes the same parameters as ObterItensVendidos, minus agruparPorValorUnitario. The
        /// next operation takes the identical list but returns the PIS/COFINS-specific DTO. Callers
        /// therefore choose the shape of the result by choosing the operation, not by passing a
        /// flag.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosComTributacao(
            DateTime dataInicial, DateTime dataFinal, Infrastructure.Crosscutting.Enum.TipoProdutoServico tipo, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoTributacaoPisCofinsDto>> ObterItensVendidosComTributacaoPisCofins(
            DateTime dataInicial, DateTime dataFinal, Infrastructure.Crosscutting.Enum.TipoProdutoServico tipo, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosPorLocalizacao(
            DateTime dataInicial, DateTime dataFinal, string localizacaoReferencia, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoPorConvenioDto>> ObterMovimentacoesPorConvenio(
            DateTime dataInicial, DateTime dataFinal, string convenioReferencia, bool consolidado);

        /// <summary>
        /// Here the origin arrives as a CodigoDescricaoDto, while VendasPorCliente and others take
        /// it as a plain int. The two forms are different parameter types on the wire, so a client
        /// must send whichever form each operation declares.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoRelatorioBaseDto>> ObterMovimentacoesPorVendedor(
            DateTime dataInicial, DateTime dataFinal, string vendedorReferencia,
                Infrastructure.Crosscutting.Dto.CodigoDescricaoDto origemDto, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoPorPessoaDto>> VendasPorCliente(DateTime dataInicial, DateTime dataFinal, int origem, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoPorUfDto>> VendasPorUf(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoPorMunicipioDto>> MovimentacoesPorMunicipio
            (DateTime dataInicial, DateTime dataFinal, string vendedorMunicipio, int origem, int situacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<VendasPorProdutoDto>> VendasPorProduto(
            DateTime dataInicial, DateTime dataFinal, Infrastructure.Crosscutting.Dto.CodigoDescricaoDto preco, bool consolidado,
                string usuarioReferencia);

        /// <summary>
        /// VendasPorOperador and MovimentacoesPorOperador return the same VendasPorOperadorDto and
        /// take the same other parameters. They differ only in the origin: this one takes an int,
        /// and the next takes a CodigoDescricaoDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<VendasPorOperadorDto> VendasPorOperador(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia,
            int origemMovimentacao, int situacaoMovimentacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<VendasPorOperadorDto> MovimentacoesPorOperador(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia,
            Infrastructure.Crosscutting.Dto.CodigoDescricaoDto origem, int situacaoMovimentacao);

        /// <summary>
        /// The seller id comes before the dates here, the reverse of most operations in this
        /// contract. Positional C# calls against this interface must follow this order.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelatorioTotalMovimentadoPorVendedorDto>> TotalMovimentadoPorVendedor(string vendedorId, DateTime dataInicial,
            DateTime dataFinal, Infrastructure.Crosscutting.Dto.CodigoDescricaoDto origem, int situacaoMovimentacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DadosRelatorioResumoVendasDto> ResumoVendas(DateTime dataInicial, DateTime dataFinal, int origemMovimentacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MedicamentoControladoMovimentadoDto>> MedicamentosControladosVendidos
            (DateTime dataInicial, DateTime dataFinal, Infrastructure.Crosscutting.Dto.CodigoDescricaoDto classeTerapeutica, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoObjetoDto>> ObterHistoricoObjeto(
            string objetoReferencia,
            Infrastructure.Crosscutting.Enum.FiltroDataHoraDavOs filtroData,
            DateTime dataInicial,
            DateTime dataFinal,
            Infrastructure.Crosscutting.Dto.CodigoDescricaoDto situacaoMovimentacao,
            string tecnicoReferencia,
            bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelatorioVendasCartaoDto>> ObterRelatorioVendasCartao(
            DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// TotalizacaoPorEspecie and TotalizacaoPorEspeciePorVendedor take identical parameters
        /// except the first reference. This one filters by usuarioReferencia and the next by
        /// vendedorReferencia. Both return ResumoTotalizacaoEspecieDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ResumoTotalizacaoEspecieDto> TotalizacaoPorEspecie(DateTime dataInicial, DateTime dataFinal,
            string usuarioReferencia, int origemMovimentacao, int situacaoMovimentacao, bool agruparPorDia, string centroCustoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ResumoTotalizacaoEspecieDto> TotalizacaoPorEspeciePorVendedor(DateTime dataInicial, DateTime dataFinal,
            string vendedorReferencia, int origemMovimentacao, int situacaoMovimentacao, bool agruparPorDia, string centroCustoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelatorioObjetoPessoaDto>> ObterObjetosPorDataGarantia(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// VendasComLucro and LucroProdutoVendido share the period and the precoPreco option. They
        /// differ in the reference filter and in the DTO they return: a person reference here, and
        /// a product/service company reference in the next operation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<VendaComLucroDto>> VendasComLucro(DateTime dataInicial, DateTime dataFinal,
                string pessoaReferencia, Infrastructure.Crosscutting.Dto.CodigoDescricaoDto precoPreco);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<LucroProdutoVendidoDto>> LucroProdutoVendido(DateTime dataInicial, DateTime dataFinal,
                string produtoServicoEmpresaReferencia, Infrastructure.Crosscutting.Dto.CodigoDescricaoDto precoPreco);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<LucroMovimentacaoDto>> LucroMovimentacao(DateTime dataInicial, DateTime dataFinal, Infrastructure.Crosscutting.Dto.CodigoDescricaoDto opcaoPreco,
            string pessoaReferencia, string vendedorReferencia, int codigoSituacao, int origem, int naturezaOperacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<VendasPorUfDetalhadoDto>> VendasPorUfDetalhado(DateTime dataInicial, DateTime dataFinal,
            string pessoaReferencia, int uf, bool agrupar);

        /// <summary>
        /// The C# compiler inserts the default for tipoFiltroData at each call site. Only callers
        /// compiled against this interface get it. Proxies generated from service metadata do not
        /// carry C# defaults, so the service receives whatever value the message holds.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DocumentosAuxiliaresPorPeriodoDto> DavOuPreVendaOuOrcamentoPorPeriodo(string marcaReferencia,
            Infrastructure.Crosscutting.Dto.CodigoDescricaoDto situacaoMovimentacao, Infrastructure.Crosscutting.Enum.TipoMovimentacao tipoMovimentacao,
            DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, string vendedorReferencia, int tipoFiltroData = 2);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DocumentosAuxiliaresPorPeriodoDto> DavOuDavOsOuOrcamentoPendentePorVencimento(DateTime dataInicial,
            DateTime dataFinal);

        /// <summary>
        /// Unlike DavOuPreVendaOuOrcamentoPorPeriodo, tipoFiltroData has no default here, so every
        /// caller must supply it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DocumentosAuxiliaresPorPeriodoDto> DavOsPorPeriodo(Infrastructure.Crosscutting.Dto.CodigoDescricaoDto situacaoMovimentacao,
            int tipoFiltroData, DateTime dataInicial, DateTime dataFinal, int codigoStatus, int codigoAtendimento,
            string pessoaReferencia, string vendedorReferencia, Infrastructure.Crosscutting.Dto.CodigoDescricaoDto tipoDavOs);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<SaidaSubstituicaoTributariaPorProdutoDto>> ObterSaidaSubstituicaoTributariaPorProduto
            (DateTime dataInicial, DateTime dataFinal, bool mostrarDetalhes, int codigoOrigem);

        /// <summary>
        /// The null default is applied at call sites compiled against this interface. A null
        /// collection can be sent to the service as it is, so the implementation receives either a
        /// null value or the caller's sequence.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<VendasPorProdutoMensalDto>> ObterVendasPorProdutoMensal(DateTime dataInicial, DateTime dataFinal, 
            IEnumerable<string> idsProdutoServico = null);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoComDadosDoVeiculoDto>> AbastecimentoPorClientePlaca(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia);

        /// <summary>
        /// ObterItensVendidosPorMarca and ObterItensVendidosPorLinha take the same parameters apart
        /// from the first reference, which is a brand here and a line in the next.
        /// ObterItensVendidosPorPromocao keeps the same leading parameters but drops
        /// naturezaOperacao and agruparPorPessoa.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosPorMarca(DateTime dataInicial, DateTime dataFinal, string marcaReferencia, string vendedorReferencia, bool consolidado, int tipoFiltroData, int origem, int situacao, int naturezaOperacao, bool agruparPorPessoa);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosPorLinha(DateTime dataInicial, DateTime dataFinal, string linhaReferencia, string vendedorReferencia, 
            bool consolidado, int tipoFiltroData, int origem, int situacao, int naturezaOperacao, bool agruparPorPessoa);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosPorPromocao(DateTime dataInicial, DateTime dataFinal, string promocaoReferencia, 
            string vendedorReferencia, bool consolidado, int tipoFiltroData, int origem, int situacao);

        /// <summary>
        /// This returns a single ItemAdicionalVendidoCardapioDto rather than a collection, so the
        /// whole result for the menu and period comes back in one object.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ItemAdicionalVendidoCardapioDto> ObterItensVendidosPorCardapio(DateTime dataInicial, DateTime dataFinal, string cardapioReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoRelatorioBaseDto>> MovimentacoesSemReceita(DateTime dataInicial, DateTime dataFinal, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<VendasPorProdutoPorOperadorDto>> ObterVendasPorProdutoEOperador(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemComponenteUtilizadoMontagemDto>> ObterComponentesVendidosPorPeriodo(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<DadosRelatorioItensMovimentadosPorVendedorDto>> ObterItensMovimentadosPorVendedor(DateTime dataInicial, DateTime dataFinal, Infrastructure.Crosscutting.Dto.CodigoDescricaoDto origem,
            Infrastructure.Crosscutting.Dto.CodigoDescricaoDto situacao, string idVendedor);

        /// <summary>
        /// The period is given as a year, not as a date range. The name points to totals split by
        /// month, for one seller and for the given origin and situation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto>> ObterTotalMovimentacoesPorMesPorVendedor(int ano, Infrastructure.Crosscutting.Dto.CodigoDescricaoDto origem,
            Infrastructure.Crosscutting.Dto.CodigoDescricaoDto situacao, string idVendedor);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<DadosRelatorioVendasPorAdministradoraCartaoDto>> ObterVendasPorAdministradoraCartao(DateTime dataInicial, DateTime dataFinal,
            int origem, string administradoraCartaoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoTributacaoFcpDto>> ObterItensVendidosComFcp(
            DateTime dataInicial, DateTime dataFinal, bool consolidado, Infrastructure.Crosscutting.Dto.CodigoDescricaoDto origemDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosComDadosPessoa(DateTime dataInicial, DateTime dataFinal,
            Infrastructure.Crosscutting.Enum.TipoProdutoServico tipo, bool consolidado, Infrastructure.Crosscutting.Dto.CodigoDescricaoDto situacaoMovimentacao,
            Infrastructure.Crosscutting.Dto.CodigoDescricaoDto origemPesquisaMovimentacao, int naturezaOperacao,
            string pessoaReferencia, string vendedorReferencia, string produtoServicoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemVendidoDto>> ObterItensVendidosTotalizadosPorPessoa(DateTime dataInicial, DateTime dataFinal, bool consolidado,
            Infrastructure.Crosscutting.Dto.CodigoDescricaoDto situacaoMovimentacao, Infrastructure.Crosscutting.Dto.CodigoDescricaoDto origemPesquisaMovimentacao,
            int naturezaOperacao, string pessoaReferencia);

        /// <summary>
        /// This operation takes no period at all. Selection rests only on tipoMovimentacao and the
        /// numeracoesEspecificas string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DocumentosAuxiliaresPorPeriodoDto> DavOuPreVendaOuOrcamentoPorNumero(Infrastructure.Crosscutting.Enum.TipoMovimentacao tipoMovimentacao, string numeracoesEspecificas);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DadosRelatorioResumoVendasSinteticoDto> ResumoVendasSintetico(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia, string pessoaReferencia,
            string vendedorReferencia, int origemMovimentacao, int situacaoMovimentacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<DadosRelatorioVendasPorTipoSegmentacaoDto>> ObterVendasPorTipoSegmentacao(DateTime dataInicial, DateTime dataFinal, int origem, string tipoSegmentacaoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosPorPessoa(
            DateTime dataInicial, DateTime dataFinal, Infrastructure.Crosscutting.Enum.TipoProdutoServico tipo, bool consolidado, string pessoaReferencia,
            int origemMovimentacao, string produtoServicoReferencia, Infrastructure.Crosscutting.Dto.CodigoDescricaoDto situacaoMovimentacao, int naturezaOperacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDescontoCashbackDto>> MovimentacoesComDescontoCashback(
            DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, string vendedorReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ProdutosVendidosPorFornecedor(DateTime dataInicial, DateTime dataFinal, string fornecedorReferencia, bool consolidado);

        /// <summary>
        /// Like ObterTotalMovimentacoesPorMesPorVendedor, this takes only a year. It has no seller,
        /// origin or situation filters.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<DadosRelatorioTotalMovimentacoesPorMesPorTipoDto>> ObterTotalMovimentacoesPorMesPorTipo(int ano);

        /// <summary>
        /// cfops is the only parameter typed as a concrete List&lt;int&gt;. Collection parameters
        /// travel as serialized sequences, so a client proxy generated from metadata may expose it
        /// as an array. The emission dates sit after filtrarPorDataEmissao, which is a separate
        /// flag.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<SaldoEstoqueEntregaFuturaDto>> ObterSaldoEstoqueEntregasFuturas(List<int> cfops, int codigoNaturezaOperacao, bool filtrarPorDataEmissao, DateTime dataEmissaoInicial, 
            DateTime dataEmissaoFinal, string produtoServicoEmpresaReferencia, string grupoReferencia, int codigoSituacaoCobertura);
    }


}
