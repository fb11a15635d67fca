/*
 * Declares a customer-relationship and reporting contract with no base interfaces. Every member
 * returns data, either directly or through a Task. Most members are filtered by a DateTime start
 * and end. Others narrow by person reference, day counts, month, record count or an enum. Only
 * some members take an IUsuarioIdentity, and the synchronous and asynchronous members are mixed.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IRelacionamentoClienteAppService
    {
        Task<RelacionamentoClienteDto> ObterEstoqueAcumuladoProdutos(string pessoaReferencia, System.DateTime dataInicial, System.DateTime dataFinal);

        Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ObterHistoricosMovimentacaoPessoa(string pessoaReferencia, System.DateTime dataInicial, System.DateTime dataFinal,
            IUsuarioIdentity usuarioIdentity);

        IEnumerable<GestaoContratoDto> ObterContratosPorPessoa(string pessoaReferencia, System.DateTime dataInicial, System.DateTime dataFinal);

        Task<IEnumerable<AgendamentoDto>> PesquisarPorPessoa(System.DateTime dataInicial, System.DateTime dataFinal, string pessoaReferencia, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes an int count of days instead of a date range, unlike most reports here.
        /// </summary>
        Task<IEnumerable<PessoaRelatorioDto>> ClientesQueDeixaramDeComprar(int dias, IUsuarioIdentity usuarioIdentity);

        IEnumerable<UltimaVendaProdutoDto> UltimaVendaProdutos(System.DateTime dataInicial, System.DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// tipoPessoa and ordenacao are plain ints, so the type system does not restrict their
        /// values.
        /// </summary>
        IEnumerable<AniversarianteDto> ObterAniversariantes(System.DateTime dataInicial, System.DateTime dataFinal, int tipoPessoa, int ordenacao);

        /// <summary>
        /// Filters by month number and segmentation id rather than by a date range.
        /// </summary>
        IEnumerable<PessoaMalaDiretaDto> ObterPessoaMalaDiretaSegmentacao(int mes, string idTipoSegmentacao, int ordenacao);

        IEnumerable<PessoaMalaDiretaDto> ObterPessoaMalaDiretaAgendamento(System.DateTime dataInicial, System.DateTime dataFinal);

        IEnumerable<AnimalAniversarianteDto> ObterAnimaisAniversariantes(System.DateTime dataInicial, System.DateTime dataFinal, int ordenacao);

        /// <summary>
        /// Unlike ObterAniversariantes, the person type here is the TipoPessoaCadastro enum,
        /// combined with an active flag.
        /// </summary>
        IEnumerable<PessoaDto> ObterPessoasPorTipoCadastro(Infrastructure.Crosscutting.Enum.TipoPessoaCadastro tipoPessoa, bool ativo, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes no parameters at all.
        /// </summary>
        IEnumerable<ItemCreditoDebitoCashbackDto> ObterItensCreditoDebitoCashback();

        IEnumerable<MovimentacaoPorPessoaDto> VendasPorCliente(System.DateTime dataInicial, System.DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Besides the date range and the caller's identity, preco arrives as an int and
        /// consolidado as a flag.
        /// </summary>
        IEnumerable<VendasPorProdutoDto> VendasPorProduto(System.DateTime dataInicial, System.DateTime dataFinal, int preco, bool consolidado, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto>> VendedoresMaisVendem(System.DateTime dataInicial, System.DateTime dataFinal, string idVendedor,
            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Limited by a record count instead of dates, and takes no caller identity.
        /// </summary>
        IEnumerable<ClienteInadimplenteDto> ObterClientesInadimplentes(int numeroRegistros);

        IEnumerable<VendaPeriodoDto> ObterMovimentacoesPico(System.DateTime dataInicial, System.DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<PessoaDto>> ObterPessoasComContratoAtivo(IUsuarioIdentity usuarioIdentity);

        IEnumerable<PessoaRelatorioDto> ClientesPagaramDivida(System.DateTime dataInicial, System.DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
    }
}
