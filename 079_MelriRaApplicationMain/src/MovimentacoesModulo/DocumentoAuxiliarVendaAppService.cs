/*
 * Saves, updates and adds history to sales auxiliary documents (DAV) on top of the shared movement
 * service, and keeps any linked delivery record in step with the document's items. Adding defers
 * to the base service, then updates budgets using the number the save produced. Updating defers to
 * the base service, then rebuilds the delivery that points at the document. Morfar turns the
 * incoming DTO into a domain movement: it takes a new sequential number when the DTO has none, and
 * otherwise merges the changes into the stored movement.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class DocumentoAuxiliarVendaAppService
        : DocumentoAuxiliarVendaAppServiceBase
        , IDocumentoAuxiliarVendaAppService
    {
        /// <summary>
        /// Read source for the user's configuration, which gives Morfar the projection settings and
        /// the reference of the DAV number sequence.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepository;
        /// <summary>
        /// Delivery repositories, used only to find and replace the delivery record linked to an
        /// updated document.
        /// </summary>
        private readonly IRepositoryRead<EntregaDelivery> _entregaDeliveryRepositoryRead;
        private readonly IRepositoryWrite<EntregaDelivery> _entregaDeliveryRepositoryWrite;

        public DocumentoAuxiliarVendaAppService(
           IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepository,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite,
            IRepositoryRead<EntregaDelivery> entregaDeliveryRepositoryRead,
            IRepositoryWrite<EntregaDelivery> entregaDeliveryRepositoryWrite
            ) : base(produtoServicoEmpresaRepositoryRead,
                     movimentacaoRepositoryRead,
                     movimentacaoRepositoryWrite,
                     sequenciaMovimentacaoRepositoryWrite,
                     registroPafEcfRepositoryWrite)
        {
            _configuracaoRepository = configuracaoRepository;
            _entregaDeliveryRepositoryRead = entregaDeliveryRepositoryRead;
            _entregaDeliveryRepositoryWrite = entregaDeliveryRepositoryWrite;
        }

        /// <summary>
        /// The budget update runs after the base save because it needs the number stored in the
        /// returned DTO, which a new document only gets during that save.
        /// </summary>
        public override MovimentacaoDto Adicionar(MovimentacaoDto dto, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            var movimentacaoDto = base.Adicionar(dto, usuarioIdentity);

            AtualizarOrcamentos(dto, movimentacaoDto.Numero, usuarioIdentity);

            return movimentacaoDto;
        }

        /// <summary>
        /// The delivery is synced after the base update, so the stored movement is already changed
        /// when the delivery totals are rebuilt from the same DTO items.
        /// </summary>
        public override MovimentacaoDto Atualizar(MovimentacaoDto dto, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            var retorno = base.Atualizar(dto, usuarioIdentity);

            AtualizarEntregaDelivery(dto);

            return retorno;
        }

        /// <summary>
        /// Looks up the delivery whose movement reference equals the DTO id and replaces it with a
        /// rebuilt copy. Any exception in the lookup, projection or write is caught and dropped, so
        /// Atualizar still returns the base result.
        /// </summary>
        private void AtualizarEntregaDelivery(MovimentacaoDto dto)
        {
            try
            {
                var entregaDelivery = _entregaDeliveryRepositoryRead.FindOne(
                                                        EntregaDeliverySpecification.PorMovimentacaoReferencia(EntityBaseSpecification<EntregaDelivery>.All(),
                                                        HelperObjectId.TryParseReferencia(dto.Id)));

                // Documents with no linked delivery need no sync.
                if (!HelperObject.IsNotNull(entregaDelivery))
                    return;

                // The delivery items come from a projection of the DTO items. The totals below are
                // summed from those projected items.
                var desDelivery = DocumentoAuxiliarVendaDeliveryProjection.MorfarItemDeliveryCollection(dto.Itens);

                // The factory builds a whole new entity, so every existing field is copied one by
                // one, and Id and Versao are reused so the Update replaces the same record. Only
                // the item list and the three totals change. Cancelled items are left out of each
                // sum: item totals 10, 5 (cancelled) and 7 give a Total of 17.
                var entregaDeliveryAtualizada = DeliveryFactory.Init()
                                                .SetarId(entregaDelivery.Id)
                                                .SetarVersao(entregaDelivery.Versao)
                                                .SetarEmpresaReferencia(entregaDelivery.EmpresaReferencia.ToStringEmptyWhenDefault())
                                                .SetarDataHoraEmissao(entregaDelivery.DataHoraEmissao)
                                                .SetarDataHoraEntrega(entregaDelivery.DataHoraEntrega)
                                                .SetarDataHoraSaida(entregaDelivery.DataHoraSaida)
                                                .SetarEndereco(entregaDelivery.Endereco)
                                                .SetarMesaContaReferencia(entregaDelivery.MesaContaReferencia)
                                                .SetarNome(entregaDelivery.NomeCliente)
                                                .SetarNumero(entregaDelivery.Numero)
                                                .SetarObservacao(entregaDelivery.Observacao)
                                                .SetarPrioridade(entregaDelivery.Prioridade)
                                                .SetarSituacaoEntrega(entregaDelivery.SituacaoEntrega)
                                                .SetarTelefone(entregaDelivery.Telefone)
                                                .SetarVendedor(entregaDelivery.VendedorResponsavel)
                                                .SetarValorParaCalculoTroco(entregaDelivery.ValorParaCalculoTroco)
                                                .SetarDescricaoTipoPagamentoDelivery(entregaDelivery.DescricaoTipoPagamentoDelivery)
                                                .SetarTotalAdicionais(entregaDelivery.TotalAdicionais)
                                                .SetarMovimentacaoReferencia(entregaDelivery.MovimentacaoReferencia.ToStringEmptyWhenDefault())
                                                .SetarTotal(desDelivery.Where(item => !item.Cancelado).Sum(item => item.Total))
                                                .SetarTotalDesconto(desDelivery.Where(item => !item.Cancelado).Sum(item => item.TotalDescontoItem))
                                                .SetarTotalFrete(dto.Itens.Where(item => !item.Cancelado).Sum(item => item.Frete))
                                                .SetarItens(desDelivery)
                                                .Criar();

                _entregaDeliveryRepositoryWrite.Update(entregaDeliveryAtualizada);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Numero 0 marks a new document. Any other value means the DTO describes an existing
        /// movement, which is loaded by its id.
        /// </summary>
        protected override Movimentacao Morfar(MovimentacaoDto dto, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepository.Get(usuarioIdentity);

            var desMovimentacao = DocumentoAuxiliarVendaProjection.MorfarDocumentoAuxiliarVenda(dto, usuarioIdentity.NomeUsuario, configuracao);

            if (dto.Numero == 0)
            {
                // The next number is drawn from the sequence whose reference is stored in the
                // configuration's output settings. ObjectId.Parse throws if that reference is not
                // a valid ObjectId.
                desMovimentacao.SetarNumero(SequenciaMovimentacaoRepositoryWrite.Proximo(MongoDB.Bson.ObjectId.Parse(configuracao.Saida.SequenciaMovimentacaoDav.Referencia)));
                return desMovimentacao;
            }
            else
            {
                var movimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, MongoDB.Bson.ObjectId.Parse(dto.Id));
                // The stored movement applies the projected changes itself and returns the result,
                // so it keeps its persisted identity.
                return movimentacao.Atualizar(desMovimentacao, usuarioIdentity.NomeUsuario);
            }
        }

        /// <summary>
        /// Appends a history entry to an existing movement without changing its status, then
        /// persists the whole movement. The work runs through Task.Factory.StartNew, so a failed
        /// assertion or a failed parse surfaces as an exception when the returned task is awaited.
        /// </summary>
        public async Task AdicionarHistoricoSemAlterarSituacao(HistoricoDto historicoDto, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            await Task.Factory.StartNew(() =>
            {
                AssertionConcern.AssertArgumentNotNull(historicoDto, nameof(historicoDto));
                // The reference must have at least one character. A reference that is not empty
                // but is malformed still fails later, in ObjectId.Parse.
                AssertionConcern.AssertArgumentLength(historicoDto.MovimentacaoReferencia, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(HistoricoDto), this.GetType().Name));

                var movimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, MongoDB.Bson.ObjectId.Parse(historicoDto.MovimentacaoReferencia));
                movimentacao.AdicionarHistoricoSemAlterarSituacao(HistoricoProjection.Morfar(historicoDto, usuarioIdentity.NomeUsuario));

                MovimentacaoRepositoryWrite.Update(movimentacao);
            });
        }
    }
}
