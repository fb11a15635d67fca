/*
 * Extends IMovimentacaoAppService with the IMovimentacaoSaidaAppService contract: DAV and OS
 * saving and merging, fiscal document searches, printing data, partial import, numbering, and
 * DAV/OS generation from other records. Most members return a Task and take an IUsuarioIdentity.
 * Several are synchronous, and some take plain idEmpresa and nomeUsuario strings or no identity at
 * all. The partial-import members all share MovimentacaoImportacaoParcialDto. The two reference
 * interfaces are re-listed even though IMovimentacaoAppService already brings them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IMovimentacaoSaidaAppService : IMovimentacaoAppService, IReferenciaEmpresaAppService<MovimentacaoBaseDto>, IReferenciaAtualizarEmpresaAppService<MovimentacaoBaseDto>
    {
        Task<IEnumerable<QuantidadeNecessariaDto>> VerificarQuantidades(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity);
        Task<ImpressaoDFeDto> ObterDanfeParaImpressao(string id, IUsuarioIdentity usuarioIdentity);
        Task<string> ObterXmlNFeCancelamentoAsync(string id, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns a sequence of ItemDto for kitReferencia and quantidade. The fiscal, percentage
        /// and tax DTOs and both PessoaDto values come in as arguments. PessoaDto is written fully
        /// qualified because its namespace is not imported here.
        /// </summary>
        Task<IEnumerable<ItemDto>> CriarItensKitMovimentacao(MovimentacaoDto movimentacaoDto, string kitReferencia, decimal quantidade, OperacaoFiscalDto operacaoFiscalDto, bool podeImportarServico, PercentualDto percentual, TributacaoFederalDto tributacaoFederal, MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto vendedor, MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto tecnico, PercentualReformaTributariaDto percentualReformaTributaria, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<ResumoMovimentacaoDto>> PesquisarDocumentoAuxiliarVendaPorSituacaoAguardando(string informacao, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The only Pesquisar member here that is synchronous and takes no IUsuarioIdentity.
        /// </summary>
        IEnumerable<MovimentacaoDto> PesquisarCupomFiscalEletronicoPorSituacaoAguardando(string informacao);
        Task<IEnumerable<MovimentacaoDto>> PesquisarNotaFiscalConsumidorEletronica(string informacao, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<MovimentacaoDto>> PesquisarNotaFiscalEletronica(string informacao, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<MovimentacaoDto>> PesquisarCupomFiscalEletronico(string informacao, IUsuarioIdentity usuarioIdentity);
        Task<MovimentacaoBaseDto> PreencherDto(IUsuarioIdentity usuarioIdentity, MovimentacaoBaseDto movimentacaoBaseDto);
        Task<MovimentacaoBaseDto> AdicionarHistoricoEStatusAsync(HistoricoDto historicoDto, StatusDocumentoAuxiliarOrdemServicoDto status, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns nothing and takes idEmpresa before nomeUsuario as strings instead of an
        /// IUsuarioIdentity. The ECF values, including the int coo, are given for
        /// movimentacaoReferencia.
        /// </summary>
        void AtualizarDavImpressoEcf(string numeroFabricacao, string mfAdicional, string marcaEcf, string modeloEcf, int coo, string movimentacaoReferencia, string idEmpresa, string nomeUsuario);
        /// <summary>
        /// This call returns a MesclarPagamentosDto for one davOsReferencia. MesclarPagamentos
        /// takes that same DTO type and returns a MovimentacaoDto. Both are synchronous.
        /// </summary>
        MesclarPagamentosDto ObterMesclarPagamentos(string davOsReferencia, IUsuarioIdentity usuarioIdentity);
        MovimentacaoDto MesclarPagamentos(MesclarPagamentosDto mesclarPagamentosDto, IUsuarioIdentity usuarioIdentity);
        string ObterCupomFiscalEletronicoChaveAcessoJson(string chaveAcesso);
        string ObterXmlTextoSatImpressao(string id, IUsuarioIdentity usuarioIdentity);
        IEnumerable<MovimentacaoImportacaoParcialDto> ObterMovimentacoesImportacaoParcial(IEnumerable<string> movimentacoesReferencia);
        /// <summary>
        /// Takes the target dto together with the MovimentacaoImportacaoParcialDto rows, the same
        /// type ObterMovimentacoesImportacaoParcial returns.
        /// </summary>
        Task<MovimentacaoDto> SalvarMovimentacoesImportacaoParcial(MovimentacaoDto dto, IEnumerable<MovimentacaoImportacaoParcialDto> movimentacoesImportacaoParcial,
            IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Synchronous. It returns a long for the given TipoSequenciaMovimentacao.
        /// </summary>
        long ObterNumero(TipoSequenciaMovimentacao tipo, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Requires a List rather than any IEnumerable and returns a sequence of the same DTO type.
        /// </summary>
        IEnumerable<MovimentacaoImportacaoParcialDto> ReiniciarQuantidadeImportacaoParcial(List<MovimentacaoImportacaoParcialDto> movimentacoesImportacaoParcial, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<MovimentacaoDto>> PesquisarRegistroVenda(string informacao, IUsuarioIdentity usuarioIdentity);
        Task<InformacaoMovimentacaoDto> SalvarDav(MovimentacaoDto movimentacaoDto, IUsuarioIdentity usuarioIdentity);
        Task<InformacaoMovimentacaoDto> SalvarDavOrdemServico(MovimentacaoDto movimentacaoDto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Same signature as DuplicarMovimentacao in IMovimentacaoEntradaAppService.
        /// tipoMovimentacaoDestino gives the destination TipoMovimentacao.
        /// </summary>
        Task<MovimentacaoBaseDto> DuplicarMovimentacao(string idMovimentacao, TipoMovimentacao tipoMovimentacaoDestino, IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailMovimentacaoDto> ObterConfiguracaoEmailAsync(string idMovimentacao, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<MovimentacaoDto>> PesquisarCupomFiscal(string informacao, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// origem is a plain int here and in the next member, not an enum, and this lookup takes no
        /// identity.
        /// </summary>
        Task<MovimentacaoDto> ObterPorNumeroOrigem(long numero, int origem);
        Task<IEnumerable<MovimentacaoDto>> ObterMovimentacoesPorOrigemSituacao(int origem, int situacao, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns nothing and takes nomeUsuario before idEmpresa, the reverse of
        /// AtualizarDavImpressoEcf. Swapping these two positional strings compiles without error.
        /// </summary>
        void ValidarQuantidadeEstoque(IEnumerable<string> movimentacoesIds, string nomeUsuario, string idEmpresa);
        /// <summary>
        /// Returns its DTO synchronously, whereas ObterConfiguracaoEmailAsync returns a Task.
        /// </summary>
        ConfiguracaoWhatsAppMovimentacaoDto ObterConfiguracaoWhatsAppAsync(string idMovimentacao, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Each GerarDavOs member returns a MovimentacaoDto. The first three take a
        /// departamentoVendaReferencia, while GerarDavOsGestaoContrato takes a RecebimentoDto in
        /// its place.
        /// </summary>
        Task<MovimentacaoDto> GerarDavOsDaInternacao(InternacaoDto internacao, string departamentoVendaReferencia, IUsuarioIdentity usuarioIdentity);
        Task<MovimentacaoDto> GerarDavOsConsultaVacina(IEnumerable<ItemDto> itens, AnimalDto animalDto, string departamentoVendaReferencia, IUsuarioIdentity usuarioIdentity);
        Task<MovimentacaoDto> GerarDavOsCreditoPorServico(IEnumerable<ItemDto> itens, ObjetoDto objetoDto, string departamentoVendaReferencia, IUsuarioIdentity usuarioIdentity);
        Task<MovimentacaoDto> GerarDavOsGestaoContrato(IEnumerable<ItemDto> itens, GestaoContratoDto contratoDto, RecebimentoDto recebimento, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<MovimentacaoDto>> PesquisarMovimentacaoPorQuantidadeRegistros(int quantidadeRegistros, TipoMovimentacao tipo, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns nothing and takes only idMovimentacao, with no identity.
        /// </summary>
        void PararNotificacao(string idMovimentacao);
        /// <summary>
        /// For the same kind of input, this returns MovimentacaoBaseDto, while
        /// ObterMovimentacoesPreenchidasPorReferencia returns MovimentacaoDto.
        /// </summary>
        IEnumerable<MovimentacaoBaseDto> ObterMovimentacoesPorReferencia(IEnumerable<string> movimentacoesReferencia);
        /// <summary>
        /// Both Mesclar members have the signature of ImportarMovimentacoesParaDto without the
        /// importacaoParcial flag.
        /// </summary>
        Task<MovimentacaoDto> MesclarDocumentoAuxiliarVendaOrdemServicoParaDto(MovimentacaoDto dto, string[] idsMovimentacoes, IUsuarioIdentity usuarioIdentity);
        Task<MovimentacaoDto> MesclarDocumentoAuxiliarVendaOrcamentoParaDto(MovimentacaoDto dto, string[] idsMovimentacoes, IUsuarioIdentity usuarioIdentity);
        Task<MovimentacaoGestaoEmpresarialDto> ObterMovimentacaoGestaoEmpresarial(string idMovimentacao);
        /// <summary>
        /// Chooses the movement by id, while ObterApoioEstrategicoVendasPorItem takes a
        /// MovimentacaoDto and a single ItemDto. Both share tipoPreco, percentualCustoFixo and the
        /// two formula DTOs.
        /// </summary>
        Task<ApoioEstrategicoVendaDto> ObterApoioEstrategicoVendas(string idMovimentacao, TipoPrecoCustoRelatorio tipoPreco, decimal percentualCustoFixo, FormulaLucroLiquidoDto formulaLucroLiquido, FormulaPontoEquilibrioDto formulaPontoEquilibrio, IUsuarioIdentity usuarioIdentity);
        Task<ApoioEstrategicoVendaDto> ObterApoioEstrategicoVendasPorItem(MovimentacaoDto movimentacao, ItemDto itemDto, TipoPrecoCustoRelatorio tipoPreco, decimal percentualCustoFixo, FormulaLucroLiquidoDto formulaLucroLiquido, FormulaPontoEquilibrioDto formulaPontoEquilibrio, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns a sequence of strings for the given contratos and servicos.
        /// </summary>
        Task<IEnumerable<string>> GerarNotasManuaisContratos(IEnumerable<string> contratos, IEnumerable<ItemDto> servicos, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns a plain Task with no result value.
        /// </summary>
        Task InutilizarNotaFiscalServico(MovimentacaoBaseDto movimentacao, IUsuarioIdentity usuarioIdentity);
        Task<MovimentacaoDto> AlterarSituacao(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity);
        Task<MovimentacaoDto> ObterMovimentacao(string idMovimentacao);
        Task<MovimentacaoBaseDto> ObterMovimentacaoBase(string idMovimentacao);
        /// <summary>
        /// Unlike the GerarDavOs members, it takes only itens, a RecebimentoDto and the identity.
        /// </summary>
        Task<MovimentacaoDto> GerarDav(IEnumerable<ItemDto> itens, RecebimentoDto recebimento, IUsuarioIdentity usuarioIdentity);
        IEnumerable<MovimentacaoDto> ObterMovimentacoesPreenchidasPorReferencia(IEnumerable<string> movimentacoesReferencia);
    }
}
