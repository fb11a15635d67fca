/*
 * Declares the person registry contract. Add, update and reference access come from the inherited
 * interfaces. The members added here cover PesquisaDto and address searches, company queries,
 * movement, seller, technician, commission and contract histories by period, mobile lists,
 * customer credit and cashback entries, anonymization and attachments. Synchronous and
 * Task-returning members are mixed, and a Task with no result reports completion or failure only
 * when awaited. Most members are keyed by a person reference string.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    // The commission records of Financeiros.Comissoes, not the commission kinds of Cadastros.Pessoas.
    using ComissaoDto = MelriRa.Application.Main.Dto.Financeiros.Comissoes.ComissaoDto;

    /// <summary>
    /// Unlike the other registry contracts here, active and inactive search come from the
    /// PesquisaDto members declared below, not from IPesquisaAtivosAppService and
    /// IPesquisaInativosAppService. Reference update uses the company-scoped variant.
    /// </summary>
    public interface IPessoaAppService : IAdicionarAppService<PessoaDto>, IAtualizarAppService<PessoaDto>, IReferenciaAppService<PessoaDto>, IReferenciaAtualizarEmpresaAppService<PessoaDto>
    {
        /// <summary>
        /// Both searches take a whole PesquisaDto, so there are no separate page or size arguments
        /// as in the string-based search contracts.
        /// </summary>
        Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa);
        Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa);
        Task<IEnumerable<PessoaDto>> PesquisarAtivosPorEnderecoPrincipal(string informacao);
        Task<IEnumerable<PessoaDto>> ObterEmpresas();
        Task<PessoaOutrasInformacoesDto> ObterOutrasInformacoes(string pessoaReferencia);
        Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ObterHistoricosMovimentacaoPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);
        Task<IEnumerable<HistoricoMovimentacaoVendedorTecnicoDto>> ObterHistoricosMovimentacaoVendedor(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);
        Task<IEnumerable<HistoricoMovimentacaoVendedorTecnicoDto>> ObterHistoricosMovimentacaoTecnico(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);
        /// <summary>
        /// ComissaoDto resolves through the alias in the namespace body, which name lookup reaches
        /// before the file-level imports.
        /// </summary>
        Task<IEnumerable<ComissaoDto>> ObterHistoricosComissaoVendedor(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);
        Task<IEnumerable<HistoricoAcumuladoProdutoDto>> ObterHistoricosProdutosVendedor(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);
        Task<IEnumerable<HistoricoAcumuladoProdutoServicoDto>> ObterHistoricosServicosTecnico(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);
        /// <summary>
        /// The contract, client and person lookups in this group are synchronous, unlike the
        /// Task-returning histories above.
        /// </summary>
        IEnumerable<GestaoContratoDto> ObterContratosPorPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);
        ClienteDto ObterClienteDto(string pessoaReferencia);
        PessoaDto ObterPessoaPorId(string pessoaReferencia);
        PessoaDto ObterPessoaPorDocumento(string documento);
        bool VerificarUltimaEcfReducaoZEmpresa(DateTime dataMovimento, string idEmpresa);
        bool IsMatrizFilial();
        /// <summary>
        /// The mobile lists take page and size as strings, not numbers, and each result is wrapped
        /// in ApiData.
        /// </summary>
        Task<ApiData<IEnumerable<EmpresaMobileDto>>> Emitentes(string pagina, string tamanho);
        Task<ApiData<IEnumerable<FrentistaMobileDto>>> Frentistas(string pagina, string tamanho);

        /// <summary>
        /// Name lookup finds Main.Dto.Cadastros.Mobile by walking up to the enclosing
        /// MelriRa.Application namespace. The qualified name selects the client DTO from
        /// Cadastros.Mobile, a namespace not imported at the top.
        /// </summary>
        Task<ApiData<Main.Dto.Cadastros.Mobile.ClienteMobileDto>> Cliente(string documento);
        Task<ApiData<IEnumerable<Main.Dto.Cadastros.Mobile.ClienteMobileDto>>> Clientes(string pagina, string tamanho, string dataHora);
        Task<ApiData<Main.Dto.Cadastros.Mobile.ClienteMobileDto>> SalvarCliente(string cliente);

        Task<ApiData<IEnumerable<VendedorMobileDto>>> Vendedores(string pagina, string tamanho, string dataHora);
        /// <summary>
        /// In credit handling, listing and zeroing take only a person reference. Adding an entry,
        /// generating a receipt and cancelling a parcel also take the user identity.
        /// </summary>
        IEnumerable<ItemCreditoDebitoClienteDto> ObterItensCreditoDebitoCliente(string pessoaReferencia);
        Task ZerarCreditosCliente(string pessoaReferencia);
        Task AtualizarMovimentoContaCreditosCliente(string CreditoReferencia);
        Task<ItemCreditoDebitoClienteDto> AdicionarItemCreditoCliente(ItemCreditoDebitoClienteDto dto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The only synchronous credit write here: it returns the ItemCreditoDebitoClienteDto
        /// directly rather than a Task.
        /// </summary>
        ItemCreditoDebitoClienteDto GerarRecebimentoCreditoCliente(ItemCreditoDebitoClienteDto dto, IUsuarioIdentity usuarioIdentity);
        Task CancelarParcelaCreditoCliente(string parcelaReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ItemCreditoDebitoCashbackDto> ObterItensCreditoDebitoCashback(string pessoaReferencia);
        Task<PessoaDto> Anonimizar(string pessoaReferencia, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<PessoaDto>> ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro tipoPessoaCadastro);
        IEnumerable<PessoaDto> ObterPessoasReceptorasDoacaoCashBack();
        Task ZerarCashbackCliente(string pessoaReferencia);
        /// <summary>
        /// Unlike the credit add, the cashback add takes no user identity and returns no item.
        /// </summary>
        Task AdicionarItemCashbackCliente(ItemCreditoDebitoCashbackDto dto);
        Task<PessoaDto> AtualizarCreditosServicos(IEnumerable<CreditoServicoDto> creditos, string pessoaReferencia);
        Task<IEnumerable<AnexoPessoaDto>> ObterImagens(string pessoaReferencia);
        Task<IEnumerable<AnexoPessoaDto>> ObterArquivos(string pessoaReferencia);
        bool VerificarDuplicidadeDocumento(string documento);
    }
}
