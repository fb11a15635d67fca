/*
 * Reads and saves each company's configuration and hands out the e-mail templates stored in it,
 * always scoped by the caller's IUsuarioIdentity. Obter loads the Configuracao entity through the
 * read repository, refreshes its sequence numbers and then fills the projected DTO with option
 * lists drawn from other repositories and value-object tables. Salvar projects the incoming DTO
 * into an entity, updates it through the write repository and publishes SalvouConfiguracaoEvent.
 * It then pushes the change to _ifoodService, and a failure in that push closes the restaurant
 * status instead of failing the save. Most ObterConfiguracaoEmail* methods share one shape: await
 * a repository query, guard on the entity and one template property, then project to
 * ConfiguracaoEmailDto.
 */
using MelriRa.Application.Core.Contracts.ConfiguracoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Events.AuxiliaresEv;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Holds no state of its own beyond the injected collaborators, so one instance can serve calls
    /// for different companies; each method gets the company from the identity passed in.
    /// </summary>
    public class ConfiguracaoAppService : IConfiguracaoAppService
    {
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        /// <summary>
        /// Used only by Salvar; every other method reads through the read repositories.
        /// </summary>
        private readonly Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<Configuracao> _configuracaoRepositoryWrite;
        /// <summary>
        /// Passed into the entity by Obter so the entity can refresh its own sequence numbers
        /// before projection.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly INaturezaOperacaoRepositoryRead _naturezaOperacaoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Together with _kitRepositoryRead, supplies the two counts that
        /// ContarCodigosInvalidosParaBalanca adds up.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IKitRepositoryRead _kitRepositoryRead;
        /// <summary>
        /// Called only from AtualizarConfiguracaoIfood, both for the configuration push and for
        /// reading and changing the restaurant open flag.
        /// </summary>
        private readonly IIfoodService _ifoodService;

        /// <summary>
        /// Only stores the dependencies, with no null checks, so a missing collaborator shows up
        /// only when a method that uses it runs.
        /// </summary>
        public ConfiguracaoAppService(
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<Configuracao> configuracaoRepositoryWrite,
            ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
            INaturezaOperacaoRepositoryRead naturezaOperacaoRepositoryRead,
            IContaRepositoryRead contaRepositoryRead,
            IEventPublisher eventPublisher,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IKitRepositoryRead kitRepositoryRead,
            IIfoodService ifoodService)
        {
            _configuracaoRepositoryWrite = configuracaoRepositoryWrite;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _naturezaOperacaoRepositoryRead = naturezaOperacaoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _eventPublisher = eventPublisher;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _kitRepositoryRead = kitRepositoryRead;
            _ifoodService = ifoodService;
        }

        /// <summary>
        /// Adds the weighable products whose code does not fit quantidadeDigitos to the kits in the
        /// same state. For example, 3 products and 2 kits return 5. The two queries are
        /// independent, so nothing is deduplicated between the sources.
        /// </summary>
        public int ContarCodigosInvalidosParaBalanca(int quantidadeDigitos)
        {
            return _produtoServicoEmpresaRepositoryRead.ContarPesaveisComCodigoInvalidoParaBalanca(quantidadeDigitos)
                + _kitRepositoryRead.ContarParaBalancaComCodigoInvalido(quantidadeDigitos);
        }

        /// <summary>
        /// Order matters here: persist first, then publish, then run the external push. A failure
        /// in the push is caught in AtualizarConfiguracaoIfood, so it neither stops the event nor
        /// undoes the update.
        /// </summary>
        public void Salvar(ConfiguracaoDto configuracaoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(configuracaoDto, "ConfiguracaoDto");

            // The company id comes from the identity, not from the DTO, so the saved entity is
            // bound to the caller's company whatever the DTO carries.
            var configuracao = ConfiguracaoProjection.Morfar(configuracaoDto, usuarioIdentity.IdEmpresa);

            _configuracaoRepositoryWrite.Update(configuracao);

            // Published before the external push, so listeners see the save even when the push
            // later fails.
            _eventPublisher.Publish(new SalvouConfiguracaoEvent());

            AtualizarConfiguracaoIfood(usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Catches any exception from the configuration push and logs it. If the restaurant is
        /// currently open, it marks it closed and announces that with the exception message; if it
        /// is already closed, it only logs. The calls inside the catch block are not wrapped
        /// themselves, so an exception from them leaves Salvar.
        /// </summary>
        private void AtualizarConfiguracaoIfood(string idEmpresa)
        {
            try
            {
                _ifoodService.AtualizarConfiguracao(idEmpresa);
            }
            catch (System.Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Ifood AtualizarConfiguracao", ex);

                // An already closed restaurant needs no status change and no event, so the method
                // stops after logging.
                if (!_ifoodService.GetRestauranteAberto(idEmpresa))
                    return;

                // The flag is set to false before the event is published, so handlers of
                // AlterouStatusRestauranteEvent observe the closed state.
                _ifoodService.SetRestauranteAberto(idEmpresa, false);

                _eventPublisher.Publish(
                    new AlterouStatusRestauranteEvent(idEmpresa, false, ex.Message));
            }
        }

        /// <summary>
        /// Builds the full editing view. The entity is loaded and guarded, its sequence numbers are
        /// refreshed, and it is projected. Then four option lists are attached: active operation
        /// natures, active accounts, payment species and credit consultation types.
        /// </summary>
        public ConfiguracaoDto Obter(IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            // Guards before the entity is used, so a company without configuration gets this
            // message instead of a null dereference further down.
            AssertionConcern.AssertArgumentFalse(
                HelperObject.IsNull(configuracao), "Configuração não localizada!");

            // Must run before ProjectedAsDto, because the projection reads the entity and would
            // otherwise copy the stored, possibly outdated, sequence numbers.
            configuracao.AtualizarNumerosDasSequenciasMovimentacao(_sequenciaMovimentacaoRepositoryRead);

            var configuracaoDto = ConfiguracaoProjection.ProjectedAsDto(configuracao);

            // The explicit cast on null picks the NaturezaOperacaoDto overload of
            // ProjectedAsCollectionDtoAtivas; no selected nature is passed along.
            configuracaoDto.OpcoesNaturezaOperacao = NaturezaOperacaoProjection.ProjectedAsCollectionDtoAtivas(
                _naturezaOperacaoRepositoryRead.GetAll(), (NaturezaOperacaoDto)null);

            // Only accounts matching the Ativo specification become options, so an inactive
            // account is not offered here.
            configuracaoDto.OpcoesContas = ContaProjection.ProjectedAsCollectionDto(
                _contaRepositoryRead.Find(MelriRa.Domain.Core.EntitySpecification<Conta>.Ativo()));

            // Species come from the in-memory value-object repository's Dados, not from the
            // database.
            configuracaoDto.OpcoesEspecies =
                EspeciePagamentoProjection.ProjectedAsCollectionDto(ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ValueObjectRepository.Dados);

            // Writes through Auxiliar.TipoConsultaServicoCredito, so the projection has to have
            // created both objects or this line throws.
            configuracaoDto.Auxiliar.TipoConsultaServicoCredito.Opcoes = CodigoDescricaoProjection.ProjectedAsCollectionDto(
                Infrastructure.Crosscutting.Model.TiposConsultaServicoCredito.TiposConsultaServicoCredito.Dados);

            return configuracaoDto;
        }

        /// <summary>
        /// Unlike the template getters, this one is synchronous and has no guard, so whatever the
        /// repository returns, null included, goes straight to the projection.
        /// </summary>
        public ConfiguracaoEmailDto ObterConfiguracaoEmail(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmailDesformatada = _configuracaoRepositoryRead.ObterConfiguracaoEmail(usuarioIdentity);

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmailDesformatada);
        }

        /// <summary>
        /// Template getter pattern: the guard fails when either the whole e-mail configuration or
        /// the specific template is null, and both cases share one message. Only after that is the
        /// entity projected.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailRecibo(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailRecibo(usuarioIdentity);

            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailRecibo),
                "Configuração do modelo de e-mail para recibo não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Same pattern; the template checked is ModeloEmailComprovanteEntrega.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailComprovanteEntrega(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailComprovanteEntrega(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailComprovanteEntrega),
                "Configuração do modelo de e-mail para comprovante de entrega da ordem de serviço não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Shares its repository query and guard message with
        /// ObterConfiguracaoEmailBoletoParaFaturaAsync, but returns the template with its tags left
        /// in place.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailBoleto(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailBoleto(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailBoleto),
                "Configuração do modelo de e-mail para boleto não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Unlike the other getters, this one projects first and then guards on the DTO and its
        /// ModeloEmail. It then fills the body by replacing each tag, whose text comes from the
        /// enum description, with data from the movement.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailBoletoParaFaturaAsync(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailBoleto(usuarioIdentity);

            var configuracaoDto = ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);

            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoDto) || HelperObject.IsNull(configuracaoDto.ModeloEmail),
                "Configuração do modelo de e-mail para boleto não localizada!");

            // The Replace calls run in sequence, so a value inserted early that contains a later
            // tag's text is replaced again. String.Replace with a null new value removes the tag,
            // so a null Serie leaves it blank. A null dto.Pessoa or dto.Objetos throws.
            configuracaoDto.ModeloEmail.Corpo = configuracaoDto.ModeloEmail.Corpo
                .Replace(HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.Cliente), dto.Pessoa.Nome)
                .Replace(
                    HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.Numero),
                    HelperLong.ToStringLeftZero(dto.Numero, 9))
                .Replace(
                    HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.Data),
                    dto.DataHoraEntradaSaida == System.DateTime.MinValue ?
                        HelperDate.FormatarData(dto.DataHoraEmissao, FormatoData.DiaMesAnoHoraMinuto) :
                        HelperDate.FormatarData(dto.DataHoraEntradaSaida, FormatoData.DiaMesAnoHoraMinuto))
                .Replace(HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.Serie), dto.Serie)
                .Replace(
                    HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.ValorTotal),
                    HelperDecimal.FormatarCampoValor(dto.Total, 2, 0, false))
                .Replace(
                    HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.Objetos),
                    string.Join("<br />", dto.Objetos.Select(x => x.Objeto.Descricao)))
                .Replace(
                    HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.DadosCompletosObjetos),
                    string.Join("<br />", dto.Objetos.Select(x => x.DadosCompletosToText.Replace("\n", "<br />"))));

            return configuracaoDto;
        }


        /// <summary>
        /// Same pattern; the template checked is ModeloEmailDav.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailDav(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailDav(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailDav),
                "Configuração modelo e-mail para DAV não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Same pattern for the DAV-OS template, which is kept apart from the plain DAV one.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailDavOs(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailDavOs(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailDavOs),
                "Configuração modelo e-mail para DAV-OS não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Same pattern; the template checked is ModeloEmailOrcamento.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailOrcamento(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailOrcamento(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailOrcamento),
                "Configuração modelo e-mail para Orçamento não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Same pattern; ModeloEmailNfe serves both NF-e and NFC-e.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfe(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailNfe(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailNfe),
                "Configuração modelo e-mail para NF-e/NFC-e não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfse(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailNfse(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailNfse),
                "Configuração modelo e-mail para NFS-e não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// The guard tests ModeloEmailNfse, the same property ObterConfiguracaoEmailNfse checks;
        /// only the repository query differs.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfseCancelada(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailNfseCancelada(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailNfse),
                "Configuração modelo e-mail para NFS-e cancelada não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// The guard tests ModeloEmailNfe, the same property as the non-cancelled NF-e getter,
        /// while the query is the cancelled one.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfeCancelada(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailNfeCancelada(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailNfe),
                "Configuração modelo e-mail para NF-e/NFC-e Cancelada não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Same pattern; the template checked is ModeloEmailPedidoCompra.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailPedidoCompra(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailPedidoCompra(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailPedidoCompra),
                "Configuração modelo e-mail para Pedido de compra não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Same pattern; the template checked is ModeloEmailCotacao.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCotacao(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailCotacao(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailCotacao),
                "Configuração modelo e-mail para Cotação de compra não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Same pattern for the template used with defaulting customers; the template for customers
        /// in good standing has its own getter below.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCobrancaInadimplente(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailCobrancaInadimplente(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailCobrancaInadimplente),
                "Configuração modelo e-mail para clientes inadimplentes não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCobrancaAdimplente(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailCobrancaAdimplente(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailCobrancaAdimplente),
                "Configuração modelo e-mail para clientes adimplentes não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Has no guard: a missing configuration, or a null Saida or InformacaoCodigoBarras, throws
        /// a NullReferenceException instead of the message Obter uses. The int returned is the
        /// stored Valor as it stands.
        /// </summary>
        public int ObterInformacaoCodigoBarras(IUsuarioIdentity usuarioIdentity)
        {
            return _configuracaoRepositoryRead.Get(usuarioIdentity).Saida.InformacaoCodigoBarras.Valor;
        }

        /// <summary>
        /// Same pattern; the template checked is ModeloEmailCce.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCce(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailCce(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailCce),
                "Configuração modelo e-mail para CC-e não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Same pattern; the template checked is ModeloEmailSat.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailSat(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailSat(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailSat),
                "Configuração modelo e-mail para Sat não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// The guard tests ModeloEmailSat, shared with the plain SAT getter, while the query is the
        /// cancelled-SAT one.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailSatCancelado(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailSatCancelado(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailSat),
                "Configuração modelo e-mail para Sat Cancelado não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Same pattern; the template checked is ModeloEmailCte.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCte(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailCte(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailCte),
                "Configuração modelo e-mail para CT-e não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// The guard tests ModeloEmailCte, shared with ObterConfiguracaoEmailCte; only the
        /// repository query differs.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCteCancelado(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailCteCancelado(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailCte),
                "Configuração modelo e-mail para CT-e Cancelado não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Same pattern; the template checked is ModeloEmailMdfe.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailMdfe(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmailMdfe(usuarioIdentity);
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEmail) || HelperObject.IsNull(configuracaoEmail.ModeloEmailMdfe),
                "Configuração modelo e-mail para MDF-e não localizada!");

            return ConfiguracaoProjection.ProjectedAsDto(configuracaoEmail);
        }

        /// <summary>
        /// Synchronous, like Obter. It guards both the entity and its AutoatendimentoRestaurante
        /// under one message, then projects only that sub-object into the mobile DTO; no sequence
        /// refresh or option lists are applied.
        /// </summary>
        public AutoatendimentoRestauranteMobileDto ObterConfiguracaoAutoatendimento(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoEntity = _configuracaoRepositoryRead.Get(usuarioIdentity);

            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(configuracaoEntity) ||
                                                HelperObject.IsNull(configuracaoEntity.AutoatendimentoRestaurante),
                                                "Configuração para autoatendimento não localizada!");

            return AutoatendimentoRestauranteProjection.ProjectedAsMobileDto(configuracaoEntity.AutoatendimentoRestaurante);
        }
    }
}
