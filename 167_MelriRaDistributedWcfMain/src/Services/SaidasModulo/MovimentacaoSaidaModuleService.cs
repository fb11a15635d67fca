/*
 * Exposes outgoing-movement operations as a WCF service: searches, item and kit creation,
 * fiscal-document lookups, saving sales documents and order documents, merging documents and
 * payments, and generating them from other records. Every method is a thin pass-through to the
 * injected IMovimentacaoSaidaAppService, so all business rules live behind that interface. Most
 * calls also hand over the caller's IUsuarioIdentity; the lookups by id or reference that omit it
 * run without any user context from this layer. Some operations are decorated with Permissao,
 * naming the DavVenda module and a right, and the others carry no such attribute. The app-service
 * calls that return plain values are wrapped in Task.Factory.StartNew so the contract can still
 * expose them as tasks.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using static MelriRa.Distributed.Wcf.Core.Constants.Constantes;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    /// <summary>
    /// PerCall makes WCF build a fresh instance, with freshly injected dependencies, for every
    /// request, so the two fields are never shared between callers. ConcurrencyMode.Multiple
    /// therefore has no effect on instance state here. Any state that must outlive a call has to
    /// live in the app service or behind it, not in this class.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class MovimentacaoSaidaModuleService : IMovimentacaoSaidaModuleService
    {
        /// <summary>
        /// Receives every forwarded call; this class adds no logic of its own around it.
        /// </summary>
        private readonly IMovimentacaoSaidaAppService _movimentacaoSaidaAppService;
        /// <summary>
        /// Per-request caller identity. It is passed whole to most app-service methods, and only
        /// its IdEmpresa and NomeUsuario values are passed to the ECF update and the stock check.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Both dependencies are stored without null checks. A null argument only fails later, with
        /// a NullReferenceException, when the first method uses it.
        /// </summary>
        public MovimentacaoSaidaModuleService(IMovimentacaoSaidaAppService movimentacaoSaidaAppService
                                              , IUsuarioIdentity usuarioIdentity)
        {
            _movimentacaoSaidaAppService = movimentacaoSaidaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// The attribute names the DavVenda module and the MenuDeConsulta right with
        /// SecurityAction.Demand. Methods without such an attribute, like CriarItemMovimentacao
        /// below, declare no right at this level.
        /// </summary>
        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = (int)ZenrizoDireitoSistema.MenuDeConsulta)]
        public async Task<PaginaEntityDto> PesquisarMovimentacaoAsync(PesquisaDto pesquisaDto)
        {
            // No exception is caught in this class, so failures from the app service leave every
            // method unchanged.
            return await _movimentacaoSaidaAppService.PesquisarMovimentacaoAsync(pesquisaDto, _usuarioIdentity);
        }

        /// <summary>
        /// Identity is appended as the last argument, the pattern most methods below follow.
        /// </summary>
        public async Task<ItemDto> CriarItemMovimentacao(ItemDto itemDto)
        {
            return await _movimentacaoSaidaAppService.CriarItemMovimentacao(itemDto, _usuarioIdentity);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = (int)ZenrizoDireitoSistema.MenuDeConsulta)]
        public async Task<IEnumerable<QuantidadeNecessariaDto>> VerificarQuantidades(string movimentacaoReferencia)
        {
            return await _movimentacaoSaidaAppService.VerificarQuantidades(movimentacaoReferencia, _usuarioIdentity);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = (int)ZenrizoDireitoSistema.MenuDeConsulta)]
        public async Task<ImpressaoDFeDto> ObterDanfeParaImpressaoAsync(string idSequencial)
        {
            // The contract name carries an Async suffix but the app-service method does not; the
            // awaited task is simply unwrapped.
            return await _movimentacaoSaidaAppService.ObterDanfeParaImpressao(idSequencial, _usuarioIdentity);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = (int)ZenrizoDireitoSistema.MenuDeConsulta)]
        public async Task<string> ObterXmlNFeCancelamentoAsync(string id)
        {
            return await _movimentacaoSaidaAppService.ObterXmlNFeCancelamentoAsync(id, _usuarioIdentity);
        }

        /// <summary>
        /// All ten arguments are forwarded in the same order, followed by the identity. A caller
        /// adding a parameter here must keep both signatures aligned.
        /// </summary>
        public async Task<IEnumerable<ItemDto>> CriarItensKitMovimentacao(MovimentacaoDto movimentacaoDto, string kitReferencia, decimal quantidade, OperacaoFiscalDto operacaoFiscal, bool podeImportarServico, PercentualDto percentual, TributacaoFederalDto tributacaoFederal, PessoaDto vendedor, PessoaDto tecnico, PercentualReformaTributariaDto percentualReformaTributaria)
        {
            return await _movimentacaoSaidaAppService.CriarItensKitMovimentacao(movimentacaoDto, kitReferencia, quantidade, operacaoFiscal, podeImportarServico, percentual, tributacaoFederal, vendedor, tecnico, percentualReformaTributaria, _usuarioIdentity);
        }

        public Task<PaginaEntityDto> PesquisarAvancadoAsync(PesquisaDto pesquisaDto)
        {
            // The task is returned directly without await, so an exception thrown before the task
            // exists surfaces here, and a later one surfaces only when the caller awaits. The
            // target method name is PesquisarAvancadaMovimentacaoAsync, not the contract's name.
            return _movimentacaoSaidaAppService.PesquisarAvancadaMovimentacaoAsync(pesquisaDto, _usuarioIdentity);
        }

        public async Task<IEnumerable<ResumoMovimentacaoDto>> PesquisarDocumentoAuxiliarVendaPorSituacaoAguardando(string informacao)
        {
            return await _movimentacaoSaidaAppService.PesquisarDocumentoAuxiliarVendaPorSituacaoAguardando(informacao, _usuarioIdentity);
        }

        public async Task<IEnumerable<MovimentacaoDto>> PesquisarNotaFiscalConsumidorEletronica(string informacao)
        {
            return await _movimentacaoSaidaAppService.PesquisarNotaFiscalConsumidorEletronica(informacao, _usuarioIdentity);
        }

        public async Task<IEnumerable<MovimentacaoDto>> PesquisarNotaFiscalEletronica(string informacao)
        {
            return await _movimentacaoSaidaAppService.PesquisarNotaFiscalEletronica(informacao, _usuarioIdentity);
        }

        public async Task<IEnumerable<MovimentacaoDto>> PesquisarCupomFiscalEletronico(string informacao)
        {
            return await _movimentacaoSaidaAppService.PesquisarCupomFiscalEletronico(informacao, _usuarioIdentity);
        }

        /// <summary>
        /// Takes no input, so the identity is the only context the app service gets for building
        /// the DTO.
        /// </summary>
        public Task<MovimentacaoBaseDto> ObterDtoAsync()
        {
            return _movimentacaoSaidaAppService.ObterDto(_usuarioIdentity);
        }

        public async Task<MovimentacaoBaseDto> AtualizarDtoAsync(MovimentacaoBaseDto dto)
        {
            // Here the identity is the first argument and the DTO second, the reverse of most
            // calls in this class.
            var resultadoDto = await _movimentacaoSaidaAppService.AtualizarDto(_usuarioIdentity, dto);
            return resultadoDto;
        }

        public async Task<MovimentacaoDto> ImportarMovimentacoesParaDto(MovimentacaoDto dto, string[] idsMovimentacoes)
        {
            // The final argument is fixed to false; callers of this endpoint cannot change it.
            return await _movimentacaoSaidaAppService.ImportarMovimentacoesParaDto(dto, idsMovimentacoes, _usuarioIdentity, false);
        }

        public async Task<MovimentacaoBaseDto> AdicionarHistoricoAsync(HistoricoDto historicoDto)
        {
            return await _movimentacaoSaidaAppService.AdicionarHistorico(historicoDto, _usuarioIdentity);
        }

        public async Task<MovimentacaoBaseDto> AdicionarHistoricoEStatusAsync(HistoricoDto historicoDto, StatusDocumentoAuxiliarOrdemServicoDto status)
        {
            // The status DTO travels with the history entry in one call, so both are handled by a
            // single app-service operation.
            return await _movimentacaoSaidaAppService.AdicionarHistoricoEStatusAsync(historicoDto, status, _usuarioIdentity);
        }

        public Task InutilizarNotaFiscalServico(MovimentacaoBaseDto Movimentacao)
        {
            // Returns the app service's task directly; the parameter name Movimentacao is used as
            // declared.
            return _movimentacaoSaidaAppService.InutilizarNotaFiscalServico(Movimentacao, _usuarioIdentity);
        }

        /// <summary>
        /// Runs synchronously and returns nothing, so the client learns of failure only through an
        /// exception.
        /// </summary>
        public void AtualizarDavImpressoEcf(string numeroFabricacao, string mfAdicional, string marcaEcf, string modeloEcf, int coo, string movimentacaoReferencia)
        {
            // Only the company id and user name are taken from the identity, passed after the ECF
            // data and the movement reference.
            _movimentacaoSaidaAppService.AtualizarDavImpressoEcf(numeroFabricacao, mfAdicional, marcaEcf, modeloEcf, coo, movimentacaoReferencia, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario);
        }

        public Task<IEnumerable<string>> ObterMovimentacoesConferenciaEstoque(IEnumerable<Tuple<string, EstoqueDto>> produtos, string cfopReferencia, Infrastructure.Crosscutting.Enum.TipoPrecoTransferencia tipoPrecoTransferencia, string departamentoVendaReferencia, TipoMovimentacao tipoMovimentacao)
        {
            // The identity goes before tipoMovimentacao here, not last.
            return _movimentacaoSaidaAppService.ObterMovimentacoesConferenciaEstoque(produtos, cfopReferencia, tipoPrecoTransferencia, departamentoVendaReferencia, _usuarioIdentity, tipoMovimentacao);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = (int)ZenrizoDireitoSistema.IncluirDocumentoAuxiliarVenda)]
        public async Task<MesclarPagamentosDto> ObterMesclarPagamentos(string davOsReferencia)
        {
            // The app-service call returns the DTO directly, not a task, so StartNew queues it as
            // a task to fit the async contract. The awaiting thread is released while the work
            // runs.
            return await Task.Factory.StartNew(() =>
            {
                return _movimentacaoSaidaAppService.ObterMesclarPagamentos(davOsReferencia, _usuarioIdentity);
            });
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = (int)ZenrizoDireitoSistema.IncluirDocumentoAuxiliarVenda)]
        public async Task<MovimentacaoDto> MesclarPagamentos(MesclarPagamentosDto mesclarPagamentosDto)
        {
            // Same StartNew wrapping as above: the merge runs synchronously inside the queued
            // task, and its result becomes the awaited value.
            return await Task.Factory.StartNew(() =>
            {
                return _movimentacaoSaidaAppService.MesclarPagamentos(mesclarPagamentosDto, _usuarioIdentity);
            });
        }

        /// <summary>
        /// No Permissao attribute is declared here.
        /// </summary>
        public async Task<string> ObterCupomFiscalEletronicoChaveAcessoJson(string chaveAcesso)
        {
            return await Task.Factory.StartNew(() =>
            {
                // Only the access key is passed; no identity reaches the app service for this
                // lookup.
                return _movimentacaoSaidaAppService.ObterCupomFiscalEletronicoChaveAcessoJson(chaveAcesso);
            });
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = (int)ZenrizoDireitoSistema.MenuDeConsulta)]
        public string ObterXmlTextoSatImpressao(string id)
        {
            // Fully synchronous: the XML text is returned on the request thread with no task.
            return _movimentacaoSaidaAppService.ObterXmlTextoSatImpressao(id, _usuarioIdentity);
        }

        public async Task<IEnumerable<MovimentacaoImportacaoParcialDto>> ObterMovimentacoesImportacaoParcial(IEnumerable<string> movimentacoesReferencia)
        {
            return await Task.Factory.StartNew(() =>
            {
                // References are forwarded without the identity, so this layer applies no user or
                // company filter to them.
                return _movimentacaoSaidaAppService.ObterMovimentacoesImportacaoParcial(movimentacoesReferencia);
            });
        }

        public async Task<MovimentacaoDto> SalvarMovimentacoesImportacaoParcial(MovimentacaoDto dto, IEnumerable<MovimentacaoImportacaoParcialDto> movimentacoesImportacaoParcial)
        {
            // Unlike the load above, saving passes the identity and is awaited directly because
            // the app method already returns a task.
            return await _movimentacaoSaidaAppService.SalvarMovimentacoesImportacaoParcial(dto, movimentacoesImportacaoParcial, _usuarioIdentity);
        }

        /// <summary>
        /// Synchronous; the returned long comes straight from the app service for the given
        /// sequence type.
        /// </summary>
        public long ObterNumero(TipoSequenciaMovimentacao tipo)
        {
            return _movimentacaoSaidaAppService.ObterNumero(tipo, _usuarioIdentity);
        }

        public async Task<IEnumerable<MovimentacaoImportacaoParcialDto>> ReiniciarQuantidadeImportacaoParcial(List<MovimentacaoImportacaoParcialDto> movimentacoesImportacaoParcial)
        {
            // The list is handed to the app service inside a StartNew task because that method
            // returns its result synchronously.
            return await Task.Factory.StartNew(() =>
            {
                return _movimentacaoSaidaAppService.ReiniciarQuantidadeImportacaoParcial(movimentacoesImportacaoParcial, _usuarioIdentity);
            });
        }

        public async Task<IEnumerable<MovimentacaoDto>> PesquisarRegistroVenda(string informacao)
        {
            return await _movimentacaoSaidaAppService.PesquisarRegistroVenda(informacao, _usuarioIdentity);
        }

        public async Task<InformacaoMovimentacaoDto> SalvarDav(MovimentacaoDto movimentacaoDto)
        {
            // Both save methods forward the same DTO type; which kind of document is saved depends
            // only on which app method is called.
            return await _movimentacaoSaidaAppService.SalvarDav(movimentacaoDto, _usuarioIdentity);
        }

        public async Task<InformacaoMovimentacaoDto> SalvarDavOrdemServico(MovimentacaoDto movimentacaoDto)
        {
            return await _movimentacaoSaidaAppService.SalvarDavOrdemServico(movimentacaoDto, _usuarioIdentity);
        }

        public async Task<MovimentacaoBaseDto> DuplicarMovimentacao(string idMovimentacao, TipoMovimentacao tipoMovimentacaoDestino)
        {
            // The source id and the destination movement type are passed as given, plus the
            // identity.
            return await _movimentacaoSaidaAppService.DuplicarMovimentacao(idMovimentacao, tipoMovimentacaoDestino, _usuarioIdentity);
        }

        /// <summary>
        /// The next four lookups pass only the id or number and origin, with no identity.
        /// </summary>
        public async Task<MovimentacaoGestaoEmpresarialDto> ObterMovimentacaoGestaoEmpresarial(string idMovimentacao)
        {
            return await _movimentacaoSaidaAppService.ObterMovimentacaoGestaoEmpresarial(idMovimentacao);
        }

        public async Task<MovimentacaoDto> ObterMovimentacao(string idMovimentacao)
        {
            return await _movimentacaoSaidaAppService.ObterMovimentacao(idMovimentacao);
        }

        public async Task<MovimentacaoBaseDto> ObterMovimentacaoBase(string idMovimentacao)
        {
            return await _movimentacaoSaidaAppService.ObterMovimentacaoBase(idMovimentacao);
        }

        public async Task<ConfiguracaoEmailMovimentacaoDto> ObterConfiguracaoEmailAsync(string idMovimentacao)
        {
            return await _movimentacaoSaidaAppService.ObterConfiguracaoEmailAsync(idMovimentacao, _usuarioIdentity);
        }

        public async Task<IEnumerable<MovimentacaoDto>> PesquisarCupomFiscal(string informacao)
        {
            return await _movimentacaoSaidaAppService.PesquisarCupomFiscal(informacao, _usuarioIdentity);
        }

        /// <summary>
        /// Origin is a plain int here, not an enum, and is passed through unchanged.
        /// </summary>
        public async Task<MovimentacaoDto> ObterPorNumeroOrigem(long numero, int origem)
        {
            return await _movimentacaoSaidaAppService.ObterPorNumeroOrigem(numero, origem);
        }

        public async Task<IEnumerable<MovimentacaoDto>> ObterMovimentacoesPorOrigemSituacao(int origem, int situacao)
        {
            // Origin and situation stay raw ints, and the identity is added.
            return await _movimentacaoSaidaAppService.ObterMovimentacoesPorOrigemSituacao(origem, situacao, _usuarioIdentity);
        }

        public void ValidarQuantidadeEstoque(IEnumerable<string> movimentacoesIds)
        {
            // Synchronous and void: the result of the check can reach the client only as an
            // exception. The user name and company id are passed as separate values.
            _movimentacaoSaidaAppService.ValidarQuantidadeEstoque(movimentacoesIds, _usuarioIdentity.NomeUsuario, _usuarioIdentity.IdEmpresa);
        }

        public ConfiguracaoWhatsAppMovimentacaoDto ObterConfiguracaoWhatsAppAsync(string idMovimentacao)
        {
            // Despite the Async suffix, this returns the DTO directly and blocks the request
            // thread.
            return _movimentacaoSaidaAppService.ObterConfiguracaoWhatsAppAsync(idMovimentacao, _usuarioIdentity);
        }

        /// <summary>
        /// The three DAV/OS generators here declare the IncluirOrdemDeServico right instead of
        /// MenuDeConsulta.
        /// </summary>
        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = (int)ZenrizoDireitoSistema.IncluirOrdemDeServico)]
        public async Task<MovimentacaoDto> GerarDavOsDaInternacao(InternacaoDto internacaoDto, string departamentoVendaReferencia)
        {
            // The stay DTO and department reference are forwarded with the identity; the generated
            // movement is the result.
            return await _movimentacaoSaidaAppService.GerarDavOsDaInternacao(internacaoDto, departamentoVendaReferencia, _usuarioIdentity);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = (int)ZenrizoDireitoSistema.IncluirOrdemDeServico)]
        public async Task<MovimentacaoDto> GerarDavOsConsultaVacina(IEnumerable<ItemDto> itens, AnimalDto animalDto, string departamentoVendaReferencia)
        {
            return await _movimentacaoSaidaAppService.GerarDavOsConsultaVacina(itens, animalDto, departamentoVendaReferencia, _usuarioIdentity);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = (int)ZenrizoDireitoSistema.IncluirOrdemDeServico)]
        public async Task<MovimentacaoDto> GerarDavOsCreditoPorServico(IEnumerable<ItemDto> itens, ObjetoDto objetoDto, string departamentoVendaReferencia)
        {
            return await _movimentacaoSaidaAppService.GerarDavOsCreditoPorServico(itens, objetoDto, departamentoVendaReferencia, _usuarioIdentity);
        }

        public async Task<IEnumerable<MovimentacaoDto>> PesquisarMovimentacaoPorQuantidadeRegistros(int quantidadeRegistros, TipoMovimentacao tipo)
        {
            return await _movimentacaoSaidaAppService.PesquisarMovimentacaoPorQuantidadeRegistros(quantidadeRegistros, tipo, _usuarioIdentity);
        }

        public async Task PararNotificacao(string idMovimentacao)
        {
            // The lambda returns nothing, so the task completes once the app service has handled
            // the id, and any exception is rethrown at this await.
            await Task.Factory.StartNew(() =>
            {
                _movimentacaoSaidaAppService.PararNotificacao(idMovimentacao);
            });
        }

        public async Task<IEnumerable<MovimentacaoBaseDto>> ObterMovimentacoesPorReferencia(IEnumerable<string> movimentacoesReferencia)
        {
            return await Task.Factory.StartNew(() =>
            {
                // The references go through without an identity, as in the other reference-based
                // loads.
                return _movimentacaoSaidaAppService.ObterMovimentacoesPorReferencia(movimentacoesReferencia);
            });
        }

        /// <summary>
        /// Same declared right as the other generators; the contract and payment DTOs go through
        /// unchanged.
        /// </summary>
        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = (int)ZenrizoDireitoSistema.IncluirOrdemDeServico)]
        public async Task<MovimentacaoDto> GerarDavOsGestaoContrato(IEnumerable<ItemDto> itens, GestaoContratoDto contratoDto, RecebimentoDto recebimentoDto)
        {
            return await _movimentacaoSaidaAppService.GerarDavOsGestaoContrato(itens, contratoDto, recebimentoDto, _usuarioIdentity);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = (int)ZenrizoDireitoSistema.IncluirOrdemDeServico)]
        public async Task<MovimentacaoDto> MesclarDocumentoAuxiliarVendaOrdemServicoParaDto(MovimentacaoDto dto, string[] idsMovimentacoes)
        {
            // The ids are merged into the given DTO by the app service, which returns the result.
            return await _movimentacaoSaidaAppService.MesclarDocumentoAuxiliarVendaOrdemServicoParaDto(dto, idsMovimentacoes, _usuarioIdentity);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = (int)ZenrizoDireitoSistema.IncluirOrdemDeServico)]
        public async Task<MovimentacaoDto> MesclarDocumentoAuxiliarVendaOrcamentoParaDto(MovimentacaoDto dto, string[] idsMovimentacoes)
        {
            return await _movimentacaoSaidaAppService.MesclarDocumentoAuxiliarVendaOrcamentoParaDto(dto, idsMovimentacoes, _usuarioIdentity);
        }

        public async Task<ApoioEstrategicoVendaDto> ObterApoioEstrategicoVendas(string movimentacaoReferencia, TipoPrecoCustoRelatorio tipoPreco, decimal percentualCustoFixo, FormulaLucroLiquidoDto formulaLucroLiquido, FormulaPontoEquilibrioDto formulaPontoEquilibrio)
        {
            // Price type, fixed-cost percentage and both formula DTOs are passed in declared
            // order, then the identity.
            return await _movimentacaoSaidaAppService.ObterApoioEstrategicoVendas(movimentacaoReferencia, tipoPreco, percentualCustoFixo, formulaLucroLiquido, formulaPontoEquilibrio, _usuarioIdentity);
        }

        public async Task<ApoioEstrategicoVendaDto> ObterApoioEstrategicoVendasPorItem(MovimentacaoDto movimentacaoDto, ItemDto itemDto, TipoPrecoCustoRelatorio tipoPreco, decimal percentualCustoFixo, FormulaLucroLiquidoDto formulaLucroLiquido, FormulaPontoEquilibrioDto formulaPontoEquilibrio)
        {
            // The per-item variant also receives the whole movement DTO, so the app service has
            // the item's surrounding document.
            return await _movimentacaoSaidaAppService.ObterApoioEstrategicoVendasPorItem(movimentacaoDto, itemDto, tipoPreco, percentualCustoFixo, formulaLucroLiquido, formulaPontoEquilibrio, _usuarioIdentity);
        }

        public async Task<IEnumerable<string>> GerarNotasManuaisContratos(IEnumerable<string> contratos, IEnumerable<ItemDto> servicos)
        {
            // Returns a sequence of strings from the app service for the given contracts and
            // services.
            return await _movimentacaoSaidaAppService.GerarNotasManuaisContratos(contratos, servicos, _usuarioIdentity);
        }

        /// <summary>
        /// The right is given as the literal 9, not an enum member like the other attributes.
        /// </summary>
        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)ZenrizoModuloSistema.DavVenda, Direito = 9)]
        public async Task<MovimentacaoDto> GerarDav(IEnumerable<ItemDto> itens, RecebimentoDto recebimentoDto)
        {
            return await _movimentacaoSaidaAppService.GerarDav(itens, recebimentoDto, _usuarioIdentity);
        }

        public async Task<MovimentacaoDto> AlterarSituacao(MovimentacaoDto dto)
        {
            // The DTO is forwarded with the identity, and the returned DTO is the app service's
            // result.
            return await _movimentacaoSaidaAppService.AlterarSituacao(dto, _usuarioIdentity);
        }

        public async Task<IEnumerable<MovimentacaoDto>> ObterMovimentacoesPreenchidasPorReferencia(IEnumerable<string> movimentacoesReferencia)
        {
            // Same StartNew wrapping for a synchronous app-service call; references go through
            // without identity, and the task's result is returned as the method's value.
            return await Task.Factory.StartNew(() =>
            {
                return _movimentacaoSaidaAppService.ObterMovimentacoesPreenchidasPorReferencia(movimentacoesReferencia);
            });
        }
    }
}
