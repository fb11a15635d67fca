/*
 * Declares the report queries that IMovimentacaoSaidaRelatorioAppService implementations must
 * offer, each a single call with no shared state or required order between members. Nearly every
 * member is bounded by a date pair, and most take an IUsuarioIdentity as the caller context. A
 * group of members takes an explicit company id, or no scope at all, in its place. Return styles
 * are mixed: some members return results directly and others return a Task that callers must
 * await. Filters arrive as raw ints, strings or CodigoDescricaoDto depending on the member, so
 * each signature must be read rather than assumed from a neighbour.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    /// <summary>
    /// Any member added here must be added to every implementing class. Changing a parameter list
    /// breaks every caller that passes arguments by position.
    /// </summary>
    public interface IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Returns one aggregate rather than a sequence. Origin and situation are plain ints here,
        /// whereas members such as ObterMovimentacoesPorVendedor take an origin as
        /// CodigoDescricaoDto, so callers must pass the code value itself.
        /// </summary>
        TotalMovimentadoPorTributacaoDto TotalVendidoPorTributacao(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia, int origemMovimentacao,
            int situacaoMovimentacao, IUsuarioIdentity usuarioIdentity);

        IEnumerable<ComposicaoVendidaDto> ObterComposicoesVendidas(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// This is the only item query with agruparPorValorUnitario. Otherwise its parameters match
        /// ObterItensVendidosComTributacao, and both return ItemMovimentadoDto sequences.
        /// </summary>
        IEnumerable<ItemMovimentadoDto> ObterItensVendidos(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado, bool agruparPorValorUnitario, IUsuarioIdentity usuarioIdentity);

        IEnumerable<ItemMovimentadoDto> ObterItensVendidosComTributacao(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes the same inputs as ObterItensVendidosComTributacao but yields
        /// ItemMovimentadoTributacaoPisCofinsDto, so code that handles ItemMovimentadoDto rows
        /// cannot be reused unchanged for its results.
        /// </summary>
        IEnumerable<ItemMovimentadoTributacaoPisCofinsDto> ObterItensVendidosComTributacaoPisCofins(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo,
            bool consolidado, IUsuarioIdentity usuarioIdentity);

        IEnumerable<ItemMovimentadoDto> ObterItensVendidosPorLocalizacao(DateTime dataInicial, DateTime dataFinal, string localizacaoReferencia, bool consolidado,
            IUsuarioIdentity usuarioIdentity);

        IEnumerable<MovimentacaoPorConvenioDto> ObterMovimentacoesPorConvenio(DateTime dataInicial, DateTime dataFinal, string convenioReferencia, bool consolidado,
            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// MovimentacaoRelatorioBaseDto is also the element type of MovimentacoesSemReceita, but
        /// that member is awaited while this one returns synchronously.
        /// </summary>
        IEnumerable<MovimentacaoRelatorioBaseDto> ObterMovimentacoesPorVendedor(DateTime dataInicial, DateTime dataFinal, string vendedorReferencia, CodigoDescricaoDto origemDto,
           bool consolidado, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// The origin here is an int, while ObterMovimentacoesPorVendedor takes it as a
        /// CodigoDescricaoDto.
        /// </summary>
        IEnumerable<MovimentacaoPorPessoaDto> VendasPorCliente(DateTime dataInicial, DateTime dataFinal, int origem, bool consolidado, IUsuarioIdentity usuarioIdentity);

        IEnumerable<VendasPorProdutoDto> VendasPorProduto(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto preco, bool consolidado, string usuarioReferencia,
            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// MovimentacoesPorOperador returns the same VendasPorOperadorDto but takes the origin as
        /// CodigoDescricaoDto, so the two calls are not interchangeable at call sites.
        /// </summary>
        VendasPorOperadorDto VendasPorOperador(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia, int origemMovimentacao, int situacaoMovimentacao,
            IUsuarioIdentity usuarioIdentity);

        IEnumerable<MedicamentoControladoMovimentadoDto> MedicamentosControladosVendidos(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto classeTerapeutica,
            bool consolidado, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes a FiltroDataHoraDavOs selector in addition to the date pair, plus the situation as
        /// a CodigoDescricaoDto and a tecnicoReferencia string.
        /// </summary>
        IEnumerable<HistoricoObjetoDto> ObterHistoricoObjeto(string objetoReferencia, FiltroDataHoraDavOs filtroData, DateTime dataInicial, DateTime dataFinal,
            CodigoDescricaoDto situacaoMovimentacao, string tecnicoReferencia, bool consolidado, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<RelatorioVendasCartaoDto>> ObterRelatorioVendasCartao(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// TotalizacaoPorEspeciePorVendedor has the same parameter list except vendedorReferencia
        /// in place of usuarioReferencia. Both are awaited and return ResumoTotalizacaoEspecieDto.
        /// </summary>
        Task<ResumoTotalizacaoEspecieDto> TotalizacaoPorEspecie(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia, int origemMovimentacao,
            int situacaoMovimentacao, bool agruparPorDia, string centroCustoReferencia, IUsuarioIdentity usuarioIdentity);

        Task<ResumoTotalizacaoEspecieDto> TotalizacaoPorEspeciePorVendedor(DateTime dataInicial, DateTime dataFinal, string vendedorReferencia, int origemMovimentacao, int situacaoMovimentacao,
            bool agruparPorDia, string centroCustoReferencia, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Parameter order differs from its neighbours: usuarioIdentity comes first and the dates
        /// follow, so positional callers must keep this order.
        /// </summary>
        Task<IEnumerable<RelatorioObjetoPessoaDto>> ObterObjetosPorDataGarantia(IUsuarioIdentity usuarioIdentity, DateTime dataInicial, DateTime dataFinal);

        Task<IEnumerable<VendaComLucroDto>> VendasComLucro(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, CodigoDescricaoDto opcaoPreco, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<LucroProdutoVendidoDto>> LucroProdutoVendido(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia, CodigoDescricaoDto opcaoPreco, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<LucroMovimentacaoDto>> LucroMovimentacao(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto opcaoPreco, string pessoaReferencia,
            string vendedorReferencia, int origem, int codigoSituacao, int codigoNaturezaOperacao, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes only the date range; no identity, company id or other filter is passed.
        /// </summary>
        IEnumerable<MovimentacaoPorUfDto> VendasPorUf(DateTime dataInicial, DateTime dataFinal);

        IEnumerable<VendasPorUfDetalhadoDto> VendasPorUfDetalhado(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, int id, bool agrupar,
            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Has no identity or company parameter. The vendedor filter is a plain string, and origem
        /// and situacao are ints.
        /// </summary>
        IEnumerable<MovimentacaoPorMunicipioDto> MovimentacoesPorMunicipio(DateTime dataInicial, DateTime dataFinal, string vendedor, int origem, int situacao);

        VendasPorOperadorDto MovimentacoesPorOperador(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia, CodigoDescricaoDto origem, int situacaoMovimentacao, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// idVendedor comes before the dates, unlike most members. The origin is a
        /// CodigoDescricaoDto while the situation is an int.
        /// </summary>
        Task<IEnumerable<RelatorioTotalMovimentadoPorVendedorDto>> TotalMovimentadoPorVendedor(string idVendedor, DateTime dataInicial, DateTime dataFinal,
            CodigoDescricaoDto origem, int situacaoMovimentacao, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// tipoFiltroData is optional with a default of 2. Because it is optional it must sit last,
        /// after usuarioIdentity. DavOsPorPeriodo takes a tipoFiltroData as a required argument.
        /// </summary>
        DocumentosAuxiliaresPorPeriodoDto DavOuPreVendaOuOrcamentoPorPeriodo(string marcaReferencia, CodigoDescricaoDto situacaoMovimentacao, TipoMovimentacao tipoMovimentacao,
            DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, string vendedorReferencia, IUsuarioIdentity usuarioIdentity, int tipoFiltroData = 2);

        /// <summary>
        /// Only the dates and identity are passed; this query has no situation, person or vendor
        /// filter.
        /// </summary>
        DocumentosAuxiliaresPorPeriodoDto DavOuDavOsOuOrcamentoPendentePorVencimento(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        DocumentosAuxiliaresPorPeriodoDto DavOsPorPeriodo(CodigoDescricaoDto situacaoMovimentacao, int tipoFiltroData, DateTime dataInicial, DateTime dataFinal, int codigoStatus,
            int codigoAtendimento, string pessoaReferencia, string vendedorReferencia, CodigoDescricaoDto tipoDavOs, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Scoped by an explicit idEmpresa string instead of IUsuarioIdentity, with mostrarDetalhes
        /// as a flag and codigoOrigem as an int.
        /// </summary>
        IEnumerable<SaidaSubstituicaoTributariaPorProdutoDto> ObterSaidaSubstituicaoTributariaPorProduto(string idEmpresa, DateTime dataInicial, DateTime dataFinal,
            bool mostrarDetalhes, int codigoOrigem);

        /// <summary>
        /// idProdutoServico defaults to null, so callers may omit it. The contract itself does not
        /// say what a null or an empty sequence selects.
        /// </summary>
        IEnumerable<VendasPorProdutoMensalDto> ObterVendasPorProdutoMensal(DateTime dataInicial, DateTime dataFinal, string idEmpresa, IEnumerable<string> idProdutoServico = null);

        IEnumerable<MovimentacaoComDadosDoVeiculoDto> AbastecimentoPorClientePlaca(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia);

        /// <summary>
        /// ObterItensVendidosPorLinha has the identical parameter list, with linhaReferencia in
        /// place of marcaReferencia. ObterItensVendidosPorPromocao drops naturezaOperacao and
        /// agruparPorPessoa. All three return ItemMovimentadoDto sequences synchronously.
        /// </summary>
        IEnumerable<ItemMovimentadoDto> ObterItensVendidosPorMarca(DateTime dataInicial, DateTime dataFinal, string marcaReferencia, string vendedorReferencia,
            bool consolidado, int tipoFiltroData, int origem, int situacao, int naturezaOperacao, bool agruparPorPessoa, IUsuarioIdentity usuarioIdentity);

        IEnumerable<ItemMovimentadoDto> ObterItensVendidosPorLinha(DateTime dataInicial, DateTime dataFinal, string linhaReferencia, string vendedorReferencia,
            bool consolidado, int tipoFiltroData, int origem, int situacao, int naturezaOperacao, bool agruparPorPessoa, IUsuarioIdentity usuarioIdentity);

        IEnumerable<ItemMovimentadoDto> ObterItensVendidosPorPromocao(DateTime dataInicial, DateTime dataFinal, string promocaoReferencia, string vendedorReferencia,
            bool consolidado, int tipoFiltroData, int origem, int situacao, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Unlike the other item queries keyed by a reference, this one is awaited and returns a
        /// single ItemAdicionalVendidoCardapioDto rather than a sequence.
        /// </summary>
        Task<ItemAdicionalVendidoCardapioDto> ObterItensVendidosPorCardapio(DateTime dataInicial, DateTime dataFinal, string cardapioReferencia, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<MovimentacaoRelatorioBaseDto>> MovimentacoesSemReceita(DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity);

        IEnumerable<VendasPorProdutoPorOperadorDto> ObterVendasPorProdutoEOperador(DateTime dataInicial, DateTime dataFinal, string idEmpresa, string usuarioReferencia);

        Task<IEnumerable<ItemComponenteUtilizadoMontagemDto>> ObterComponentesVendidosPorPeriodo(DateTime dataInicial, DateTime dataFinal, string empresaReferencia);

        /// <summary>
        /// This member and the few that follow are scoped by idEmpresa with no IUsuarioIdentity.
        /// Here both origem and situacao are CodigoDescricaoDto.
        /// </summary>
        Task<IEnumerable<DadosRelatorioItensMovimentadosPorVendedorDto>> ObterItensMovimentadosPorVendedor(DateTime dataInicial, DateTime dataFinal,
            CodigoDescricaoDto origem, CodigoDescricaoDto situacao, string idVendedor, string idEmpresa);

        /// <summary>
        /// Bounded by a single int ano instead of a date pair, as is
        /// ObterTotalMovimentacoesPorMesPorTipo.
        /// </summary>
        Task<IEnumerable<DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto>> ObterTotalMovimentacoesPorMesPorVendedor(int ano, CodigoDescricaoDto origem,
            CodigoDescricaoDto situacao, string idVendedor, string idEmpresa);

        Task<IEnumerable<DadosRelatorioVendasPorAdministradoraCartaoDto>> ObterVendasPorAdministradoraCartao(DateTime dataInicial, DateTime dataFinal,
            int origem, string administradoraCartaoReferencia, string idEmpresa);

        /// <summary>
        /// Awaited, and takes only an origin and the identity. ResumoVendasSintetico is
        /// synchronous, adds user, person, vendor and situation filters, and returns a different
        /// DTO.
        /// </summary>
        Task<DadosRelatorioResumoVendasDto> ResumoVendas(DateTime dataInicial,  DateTime dataFinal, int origemMovimentacao, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// This is the only member taking a ValorEscriturarInventario enum value alongside the date
        /// pair.
        /// </summary>
        Task<IEnumerable<LucroProdutoVendidoDemonstrativoResultadoDto>> ObterCustoLucroMercadoriaAnual(DateTime dataInicial, DateTime dataFinal, ValorEscriturarInventario valorEscriturarInventario, IUsuarioIdentity usuarioIdentity);

        IEnumerable<ItemMovimentadoTributacaoFcpDto> ObterItensVendidosComFcp(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto origemDto,
            IUsuarioIdentity usuarioIdentity);

        IEnumerable<ItemMovimentadoDto> ObterItensVendidosComDadosPessoa(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado, CodigoDescricaoDto situacaoMovimentacao,
           CodigoDescricaoDto origemPesquisaMovimentacao, int naturezaOperacao, string pessoaReferencia, string vendedorReferencia, string produtoServicoReferencia, IUsuarioIdentity usuarioIdentity);

        IEnumerable<ItemVendidoDto> ObterItensVendidosTotalizadosPorPessoa(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacaoMovimentacao,
           CodigoDescricaoDto origemPesquisaMovimentacao, int naturezaOperacao, string pessoaReferencia, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// The only member with no date or year bound. Its inputs besides the identity are a
        /// TipoMovimentacao and the numeracoesEspecificas string, whose format the contract does
        /// not fix.
        /// </summary>
        DocumentosAuxiliaresPorPeriodoDto DavOuPreVendaOuOrcamentoPorNumero(TipoMovimentacao tipoMovimentacao, string numeracoesEspecificas, IUsuarioIdentity usuarioIdentity);

        DadosRelatorioResumoVendasSinteticoDto ResumoVendasSintetico(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia, string pessoaReferencia, string vendedorReferencia,
            int origemMovimentacao, int situacaoMovimentacao, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<DadosRelatorioVendasPorTipoSegmentacaoDto>> ObterVendasPorTipoSegmentacao(DateTime dataInicial, DateTime dataFinal, int origem,
            string tipoSegmentacaoReferencia, string idEmpresa);

        IEnumerable<ItemMovimentadoDto> ObterItensVendidosPorPessoa(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado, string pessoaReferencia,
            int origemMovimentacao, string produtoServicoReferencia, CodigoDescricaoDto situacaoMovimentacao, int naturezaOperacao, IUsuarioIdentity usuarioIdentity);

        IEnumerable<MovimentacaoDescontoCashbackDto> MovimentacoesComDescontoCashback(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, string vendedorReferencia,
            IUsuarioIdentity usuarioIdentity);

        IEnumerable<ItemMovimentadoDto> ProdutosVendidosPorFornecedor(DateTime dataInicial, DateTime dataFinal, string fornecedorReferencia, bool consolidado, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<DadosRelatorioTotalMovimentacoesPorMesPorTipoDto>> ObterTotalMovimentacoesPorMesPorTipo(int ano, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// The date pair sits beside a filtrarPorDataEmissao flag, yet both dates are required
        /// arguments whatever the flag holds. cfops is a List&lt;int&gt; rather than IEnumerable,
        /// so callers must pass a materialised list.
        /// </summary>
        Task<IEnumerable<SaldoEstoqueEntregaFuturaDto>> ObterSaldoEstoqueEntregasFuturas(List<int> cfops, int codigoNaturezaOperacao, bool filtrarPorDataEmissao, DateTime dataEmissaoInicial,
            DateTime dataEmissaoFinal, string produtoServicoEmpresaReferencia, string grupoReferencia, int codigoSituacaoCobertura, IUsuarioIdentity usuarioIdentity);
    }
}
