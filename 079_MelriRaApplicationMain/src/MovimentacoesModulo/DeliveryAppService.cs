/*
 * Handles delivery sales. Incoming movement DTOs are turned into delivery auxiliary sale
 * documents, numbered from the configured DAV sequence when needed, and stored through the base
 * class's movement repository. EfetivarAsync links the two stored records: it saves the movement
 * through Adicionar, then builds a separate EntregaDelivery from the saved result. The
 * SetarSaiuEntrega, SetarConcluido, SetarAguardando and SetarCancelado methods later move that
 * delivery record between states. The read methods combine repositories with the sale movement
 * service to build screen data: the last and a new movement, couriers, and deliveries filtered by
 * status or number. Several async methods only run synchronous repository work on a task.
 */
using System;using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Resources;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Overrides Adicionar, Atualizar and Morfar so that each movement built here comes from
    /// MorfarDocumentoAuxiliarVendaDelivery. The base class supplies MovimentacaoRepositoryRead,
    /// MovimentacaoRepositoryWrite and SequenciaMovimentacaoRepositoryWrite.
    /// </summary>
    public class DeliveryAppService : MovimentacaoAppServiceBase, IDeliveryAppService
    {
        private readonly IMovimentacaoSaidaAppService _movimentacaoSaidaAppService;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepository;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;
        private readonly IRepositoryWrite<EntregaDelivery> _entregaRepositoryWrite;
        private readonly IRepositoryRead<EntregaDelivery> _entregaRepositoryRead;
        /// <summary>
        /// Holds the movementRepositoryRead1 argument, separate from the base class's
        /// MovimentacaoRepositoryRead; only ObterDavPorNumeroEntrega reads it.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;

        /// <summary>
        /// Four dependencies go to the base class. The movement read repository is received twice:
        /// once for the base and once as movimentacaoRepositoryRead1, kept in
        /// _movimentacaoRepositoryRead.
        /// </summary>
        public DeliveryAppService(IMovimentacaoSaidaAppService movimentacaoSaidaAppService,
                                  IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                  IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                  IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
                                  IConfiguracaoRepositoryRead configuracaoRepository,
                                  IPessoaRepositoryRead pessoaRepositoryRead,
                                  ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
                                  IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite,
                                  IRepositoryWrite<EntregaDelivery> entregaRepositoryWrite,
                                  IRepositoryRead<EntregaDelivery> entregaRepositoryRead,
                                  IMovimentacaoRepositoryRead movimentacaoRepositoryRead1) : base(produtoServicoEmpresaRepositoryRead,
                                                                                                  movimentacaoRepositoryRead,
                                                                                                  movimentacaoRepositoryWrite,
                                                                                                  sequenciaMovimentacaoRepositoryWrite)
        {
            _movimentacaoSaidaAppService = movimentacaoSaidaAppService;
            _configuracaoRepository = configuracaoRepository;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;
            _entregaRepositoryWrite = entregaRepositoryWrite;
            _entregaRepositoryRead = entregaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead1;
        }

        #region Public Methods

        public override MovimentacaoDto Adicionar(MovimentacaoDto dto, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            // A DTO that already has an identity is sent to Atualizar, so EfetivarAsync can pass
            // either a new or an existing movement through this one method.
            if (!dto.IsTransient())
                return Atualizar(dto, usuarioIdentity);

            AssertionConcern.AssertArgumentNotNull(dto, "MovimentacaoDto");

            // The DTO is transient here, so Morfar always draws the next DAV number for it.
            var movimentacao = Morfar(dto, usuarioIdentity);

            MovimentacaoRepositoryWrite.Add(movimentacao);

            return movimentacao.ProjectedAsDto();
        }

        public override MovimentacaoDto Atualizar(MovimentacaoDto dto, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "MovimentacaoDto");
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, "MovimentacaoDto"));

            var movimentacao = Morfar(dto, usuarioIdentity);

            // When the typed other-expenses values sum above zero, each item's typed value becomes
            // its proportional value and the typed value is set to 0. Example: items typed 5 and 0
            // end with proportional 5 and 0, and both typed values 0. A sum of zero leaves the
            // items unchanged.
            if (movimentacao.Itens.Sum(x => x.OutrasDespesasDigitado) > 0)
            {
                foreach (var item in movimentacao.Itens)
                {
                    item.SetarOutrasDespesasProporcional(item.OutrasDespesasDigitado);
                    item.SetarOutrasDespesasDigitado(0);
                }
            }

            // PAF-ECF D records are generated from the rebuilt movement before it is persisted;
            // Adicionar does not generate them.
            _registroPafEcfRepositoryWrite.GerarRegistrosD(movimentacao);

            MovimentacaoRepositoryWrite.Update(movimentacao);

            return movimentacao.ProjectedAsDto();
        }

        public async Task<DeliveryDto> ObterDadosInicializacaoDeliveryAsync(string idPessoa, IUsuarioIdentity usuarioIdentity)
        {
            // Finds every delivery document of the user's company for the given person. The newest
            // by DataHoraEmissao is refreshed through AtualizarDto and returned with a freshly
            // prepared DeliveryRestaurante movement.
            var delivery = MovimentacaoRepositoryRead.Find(
                MovimentacaoSpecification.PorTipo<DocumentoAuxiliarVendaDelivery>(
                    MovimentacaoSpecification.PorPessoa(
                        EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa),
                        idPessoa)));

            // obter ultima movimentação
            MovimentacaoDto ultimaMovimentacao = new MovimentacaoDtoNull();
            // With no earlier delivery for the person, UltimaMovimentacao stays a
            // MovimentacaoDtoNull.
            if (delivery.Any())
            {
                var movimentacaoDto = await _movimentacaoSaidaAppService.AtualizarDto(usuarioIdentity, delivery
                                                                .OrderByDescending(x => x.DataHoraEmissao)
                                                                .FirstOrDefault()
                                                                .ProjectedAsDto() as MovimentacaoBaseDto);

                ultimaMovimentacao = movimentacaoDto as MovimentacaoDto;
            }

            var deliveryDto = new DeliveryDto
            {
                NovaMovimentacao = await _movimentacaoSaidaAppService.AtualizarDto(
                    usuarioIdentity, new MovimentacaoDto(TipoMovimentacao.DeliveryRestaurante) as MovimentacaoBaseDto) as MovimentacaoDto,

                UltimaMovimentacao = ultimaMovimentacao
            };

            // Number and Id of the last movement, or of the null object, are blanked. The returned
            // copy keeps the earlier order's contents without pointing at the stored document.
            deliveryDto.UltimaMovimentacao.Numero = 0;
            deliveryDto.UltimaMovimentacao.Id = string.Empty;

            return deliveryDto;
        }

        public async Task<DeliveryDto> ObterNovaMovimentacaoAsync(IUsuarioIdentity usuarioIdentity)
        {
            // Unlike the initialization method, the new movement is prepared with PreencherDto
            // rather than AtualizarDto, and no earlier movement is looked up.
            return new DeliveryDto
            {
                NovaMovimentacao = await _movimentacaoSaidaAppService
                                        .PreencherDto(
                                            usuarioIdentity, new MovimentacaoDto(TipoMovimentacao.DeliveryRestaurante) as MovimentacaoBaseDto) as MovimentacaoDto,

                UltimaMovimentacao = new MovimentacaoDtoNull()
            };
        }

        public async Task<IEnumerable<PessoaDto>> ObterEntregadoresAsync()
        {
            // The query runs synchronously and only the projection to DTOs runs on a separate
            // task. The Entregadores specification takes no company argument.
            var entregadores = _pessoaRepositoryRead.Find(PessoaSpecifications.Entregadores());

            return await Task.Factory.StartNew(() => PessoaProjection.ProjectedAsCollectionDto(entregadores));
        }

        public void SetarSaiuEntrega(string movimentacaoId, PessoaDto entregador, IUsuarioIdentity usuarioIdentity)
        {
            // movimentacaoId is matched against the EntregaDelivery's own Id. ObjectId.Parse
            // throws for a string that is not a valid ObjectId.
            var entrega = _entregaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoId));

            entrega.SetarEntregador(entregador.Morfar(false));
            entrega.SetarSituacaoEntrega(new SaiuParaEntregaDto().Codigo);
            // Only the departure time is stamped; any delivery time already set is left as it was.
            entrega.SetarDataHoraSaida(DateTime.Now);

            _entregaRepositoryWrite.Update(entrega);
        }

        public void SetarConcluido(string movimentacaoId, PessoaDto entregador, IUsuarioIdentity usuarioIdentity)
        {
            var entrega = _entregaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoId));

            entrega.SetarEntregador(entregador.Morfar(false));
            entrega.SetarSituacaoEntrega(new EntregaEfetuadaDto().Codigo);
            // Only the delivery time is stamped; the departure time from SetarSaiuEntrega is kept.
            entrega.SetarDataHoraEntrega(DateTime.Now);

            _entregaRepositoryWrite.Update(entrega);
        }

        public void SetarAguardando(string movimentacaoId, IUsuarioIdentity usuarioIdentity)
        {
            var entrega = _entregaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoId));

            // Returning to waiting clears the courier and resets both timestamps to
            // DateTime.MinValue, undoing what SetarSaiuEntrega and SetarConcluido recorded.
            entrega.SetarEntregador(null);
            entrega.SetarSituacaoEntrega(new AguardandoEntregaDto().Codigo);
            entrega.SetarDataHoraEntrega(DateTime.MinValue);
            entrega.SetarDataHoraSaida(DateTime.MinValue);

            _entregaRepositoryWrite.Update(entrega);
        }

        public void SetarCancelado(string movimentacaoId, string motivo, IUsuarioIdentity usuarioIdentity)
        {
            var entrega = _entregaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoId));

            entrega.SetarEntregador(null);
            // The cancelled state is set by Cancelar with the given reason rather than by a status
            // code. The courier and timestamps are cleared as for waiting.
            entrega.Cancelar(motivo);
            entrega.SetarDataHoraEntrega(DateTime.MinValue);
            entrega.SetarDataHoraSaida(DateTime.MinValue);

            _entregaRepositoryWrite.Update(entrega);
        }

        public async Task<IEnumerable<EntregaDeliveryDto>> ObterEntregasPorSituacaoAsync(int situacao, PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            // The search text is the Texto of pesquisa.Informacao converted to TextoNumericoDto.
            // The repository returns one page of the company's deliveries in the given status,
            // sorted by emission time, newest first.
            var page = await _entregaRepositoryRead
                .Find(EntregaDeliverySpecification.PorEmpresa(EntregaDeliverySpecification.PorSituacao(situacao), usuarioIdentity.IdEmpresa),
                    HelperObject.To<TextoNumericoDto>(pesquisa.Informacao).Texto,
                    pesquisa.Pagina, (int)pesquisa.Tamanho, SortType.Descending,
                    x => x.DataHoraEmissao);

            var lista = page.Lista.ProjectedAsCollectionDto();

            // The page is reordered by priority code, highest first. OrderByDescending is stable,
            // so deliveries with equal priority keep their newest-first order. Ordering applies
            // within the page only.
            return await Task.Factory.StartNew(() => lista.OrderByDescending(x => x.Prioridade.Codigo));
        }

        public async Task<MovimentacaoDto> EfetivarAsync(MovimentacaoDto movimentacao, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                // Adicionar updates instead when the DTO already has an Id, but a new
                // EntregaDelivery is still added below in either case.
                var movimentacaoAdicionada = Adicionar(movimentacao, usuarioIdentity);

                // The delivery record is built from the saved movement, not from the incoming DTO,
                // so it carries the number assigned in Morfar. Total excludes freight: a movement
                // total of 55 with freight 5 stores Total 50 and TotalFrete 5.
                var entregaDto = new EntregaDeliveryDto
                {
                    Nome = movimentacaoAdicionada.Pessoa.Nome,
                    Endereco = movimentacaoAdicionada.Pessoa.EnderecoPrincipal,
                    Telefone = movimentacaoAdicionada.Pessoa.TelefonePrincipal.Numero,
                    Observacao = movimentacaoAdicionada.Observacao,
                    Prioridade = movimentacaoAdicionada.Prioridade,
                    DataHoraEmissao = movimentacaoAdicionada.DataHoraEmissao,
                    DataInclusao = DateTime.Now,
                    Numero = movimentacaoAdicionada.Numero,
                    SituacaoEntrega = new AguardandoEntregaDto(),
                    ItensDelivery = new List<ItemEntregaDeliveryDto>(),
                    Total = movimentacaoAdicionada.Total - movimentacaoAdicionada.TotalFrete,
                    TotalDesconto = movimentacaoAdicionada.TotalDescontoAplicado,
                    TotalOutrasDespesas = movimentacaoAdicionada.TotalOutrasDespesas,
                    TotalAdicionais = movimentacaoAdicionada.TotalAdicionais,
                    TotalFrete = movimentacaoAdicionada.TotalFrete,
                    VendedorResponsavel = movimentacaoAdicionada.VendedorResponsavel,
                    ValorParaCalculoTroco = movimentacaoAdicionada.ValorParaCalculoTroco,
                    DescricaoTipoPagamentoDelivery = movimentacaoAdicionada.DescricaoTipoPagamentoDelivery.ToStringEmptyWhenNull(),
                    MovimentacaoReferencia = movimentacaoAdicionada.Id
                };

                // Each movement item is copied, cancelled ones included, with their Cancelado
                // flag.
                foreach (var item in movimentacaoAdicionada.Itens)
                {
                    var itemEntrega = new ItemEntregaDeliveryDto
                    {
                        Observacao = item.ObservacaoDigitada,
                        Total = item.Total,
                        TotalDescontoItem = item.TotalDesconto,
                        TotalOutrasDespesasItem = item.TotalOutrasDespesas,
                        Preco = item.PrecoUnitario,
                        Descricao = item.ProdutoServico.Descricao,
                        Quantidade = item.Quantidade,
                        CodigoInterno = item.ProdutoServico.CodigoInterno,
                        Cancelado = item.Cancelado
                    };

                    ((List<ItemEntregaDeliveryDto>)entregaDto.ItensDelivery).Add(itemEntrega);
                }

                // The delivery is stored under the user's company and references the movement
                // through MovimentacaoReferencia.
                AdicionarEntrega(entregaDto, usuarioIdentity.IdEmpresa);

                return movimentacaoAdicionada;
            });
        }

        private void AdicionarEntrega(EntregaDeliveryDto entregaDto, string empresaReferencia)
        {
            // EfetivarAsync and AdicionarEntregaAsync both use this method; the DTO is mapped to
            // an entity for the given company before it is added.
            var entrega = entregaDto.Morfar(empresaReferencia);

            _entregaRepositoryWrite.Add(entrega);
        }

        public Task AdicionarEntregaAsync(EntregaDeliveryDto entregaDto, IUsuarioIdentity usuarioIdentity)
        {
            return Task.Factory.StartNew(() =>
            {
                AdicionarEntrega(entregaDto, usuarioIdentity.IdEmpresa);
            });
        }

        public Task AtualizarEntregaAsync(EntregaDeliveryDto entregaDto, IUsuarioIdentity usuarioIdentity)
        {
            return Task.Factory.StartNew(() =>
            {
                // The entity is rebuilt entirely from the DTO and written with Update, so it
                // replaces the stored delivery rather than changing single fields.
                var entrega = entregaDto.Morfar(usuarioIdentity.IdEmpresa);

                _entregaRepositoryWrite.Update(entrega);
            });
        }

        #endregion

        #region Overrides of MovimentacaoAppServiceBase

        protected override Movimentacao Morfar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // Configuration is read for the user first, because both the mapping and the DAV
            // sequence reference depend on it.
            var configuracao = _configuracaoRepository.Get(usuarioIdentity);

            var movimentacao = dto.MorfarDocumentoAuxiliarVendaDelivery(usuarioIdentity.NomeUsuario, configuracao);

            // An existing document with a number keeps it. A new document, or a stored one whose
            // Numero is 0, takes the next value of the DAV sequence referenced in the output
            // configuration. Example: Id set and Numero 12 returns at once; Id set and Numero 0
            // draws a number.
            if (!dto.IsTransient() && dto.Numero != 0)
                return movimentacao;

            var numeroDav = SequenciaMovimentacaoRepositoryWrite.Proximo(ObjectId.Parse(configuracao.Saida.SequenciaMovimentacaoDav.Referencia));

            movimentacao.SetarNumero(numeroDav);

            return movimentacao;
        }

        #endregion

        public async Task<MovimentacaoDto> ObterDavPorNumeroEntrega(long numeroEntrega, string idEmpresa)
        {
            // Looks up a delivery document by number within the given company and projects it.
            // Reads go through _movimentacaoRepositoryRead instead of the base class's repository.
            return await Task.Factory.StartNew(
                () => _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorNumero(
                    MovimentacaoSpecification.PorTipo<DocumentoAuxiliarVendaDelivery>(
                        EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(idEmpresa)), numeroEntrega)).ProjectedAsDto());
        }

        public long ProximoNumeroDeliveryRestaurante(IUsuarioIdentity usuarioIdentity)
        {
            // Draws from the DeliveryRestaurante sequence keyed by the company id, a separate
            // counter from the DAV sequence used in Morfar.
            return SequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaDeliveryRestaurante>(ObjectId.Parse(usuarioIdentity.IdEmpresa));
        }

        public async Task<IEnumerable<EntregaDeliveryDto>> ObterDeliveries(string idEmpresa, long[] numeros)
        {
            // A null or empty number list returns an empty result without querying the repository.
            if (numeros == null || numeros.Length == 0)
                return Enumerable.Empty<EntregaDeliveryDto>();

            // Matches deliveries of the company whose number is in the list; no paging or ordering
            // is applied.
            var entregas = await _entregaRepositoryRead
                .FindAsync(EntregaDeliverySpecification.PorNumeros(EntityBaseEmpresaSpecification<EntregaDelivery>.PorEmpresa(idEmpresa), numeros));

            return entregas.ProjectedAsCollectionDto();
        }
    }
}
