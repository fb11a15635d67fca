/*
 * Saves DocumentoAuxiliarVendaBase movements for its subclasses. A MovimentacaoDto is turned into
 * a Movimentacao by the inherited Morfar, written through the inherited
 * MovimentacaoRepositoryWrite, announced with a domain event unless OrigemAgendamento is set, and
 * projected back to a DTO whose Itens are emptied. Adicionar passes any already-persisted DTO to
 * Atualizar, so callers can use it for both new and existing documents. Atualizar also attaches
 * returned-DAV history to the entity and has the PAF-ECF register repository generate D records
 * before the update is stored. AtualizarOrcamentos separately stamps each referenced Orcamento
 * with a history entry naming the new DAV number.
 */
using System.Linq;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Devolucoes;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public abstract class DocumentoAuxiliarVendaAppServiceBase : MovimentacaoAppServiceBase
    {
        /// <summary>
        /// Write repository for PAF-ECF registers; only Atualizar uses it, to generate D records
        /// for the movement being updated.
        /// </summary>
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;

        protected DocumentoAuxiliarVendaAppServiceBase(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead
            , IMovimentacaoRepositoryRead movimentacaoRepositoryRead
            , IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite
            , ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacao
            , IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite)
            : base(produtoServicoEmpresaRepositoryRead, movimentacaoRepositoryRead, movimentacaoRepositoryWrite, sequenciaMovimentacao)
        {
            this._registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;
        }

        public override MovimentacaoDto Adicionar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // A DTO that already has an identity is handled as an update, so the assertion and the
            // Add below run only for new documents.
            if (!dto.IsTransient())
                return this.Atualizar(dto, usuarioIdentity);

            AssertionConcern.AssertArgumentNotNull(dto, "MovimentacaoDto");

            Movimentacao movimentacao = Morfar(dto, usuarioIdentity);

            this.MovimentacaoRepositoryWrite.Add(movimentacao);

            // Requests that come from a schedule are stored without raising
            // AdicionouDocumentoAuxiliarVendaEvent.
            if (!dto.OrigemAgendamento)
                DomainEvent.Raise(new AdicionouDocumentoAuxiliarVendaEvent(movimentacao as DocumentoAuxiliarVendaBase));

            var movimentacaoDto = MovimentacaoProjection.ProjectedAsDto(movimentacao);
            // Itens is replaced with an empty sequence, so the returned DTO carries no item data,
            // only the projected header values.
            movimentacaoDto.Itens = Enumerable.Empty<ItemDtoNull>();
            return movimentacaoDto;
        }

        public override MovimentacaoDto Atualizar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "MovimentacaoDto");
            // Updating requires an existing identity; a transient DTO fails here with the
            // formatted invalid-argument message instead of being redirected to Adicionar.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, "MovimentacaoDto"));

            Movimentacao movimentacao = Morfar(dto, usuarioIdentity);

            // The null-conditional together with ?? false treats both a null and an empty
            // HistoricosDavDevolvido as nothing to attach.
            if (dto.HistoricosDavDevolvido?.Any() ?? false)
            {
                // To<DocumentoAuxiliarVendaBase> exposes the mapped movement as the DAV base type
                // so the returned-history setter can be called on it.
                var docAuxParcialTotalVenda = movimentacao.To<DocumentoAuxiliarVendaBase>();

                docAuxParcialTotalVenda.SetarHistoricoDavDevolvido(HistoricoDavDevolvidoProjection.MorfarCollection(dto.HistoricosDavDevolvido));
            }

            // D records are generated from the mapped movement before Update, so they reflect the
            // values that are about to be saved.
            _registroPafEcfRepositoryWrite.GerarRegistrosD(movimentacao);

            this.MovimentacaoRepositoryWrite.Update(movimentacao);

            if (!dto.OrigemAgendamento)
                DomainEvent.Raise(new AtualizouDocumentoAuxiliarVendaEvent(movimentacao as DocumentoAuxiliarPrevisao));

            var movimentacaoDto = MovimentacaoProjection.ProjectedAsDto(movimentacao);
            movimentacaoDto.Itens = Enumerable.Empty<ItemDtoNull>();
            return movimentacaoDto;
        }

        internal void AtualizarOrcamentos(MovimentacaoDto dto, long numero, IUsuarioIdentity usuarioIdentity)
        {
            // Each referenced movement's reference string is parsed into an id; the sequence is
            // lazy and is enumerated when GetIn runs.
            var idsOrcamentos = dto.MovimentacoesReferenciadas.Select(x => x.MovimentacaoReferencia.TryParseReferencia());

            // Only referenced movements that are Orcamento instances are stamped; referenced
            // movements of any other type are filtered out.
            var orcamentosReferenciados = this.MovimentacaoRepositoryRead.GetIn(x => x.Id, idsOrcamentos)
                .OfType<Orcamento>();

            foreach (var orcamentoReferenciado in orcamentosReferenciados)
            {
                // Each budget gets a history entry with the current user's name, an observation
                // naming the DAV number, and the situation looked up by code 25.
                orcamentoReferenciado.AdicionarHistorico(
                    FluentFactory<HistoricoFactory>.Init()
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                        .SetarObservacao(string.Format("Importado para DAV número {0}", numero))
                        .SetarSituacaoMovimentacao(SituacoesMovimentacao.ObterPorCodigo(25))
                        .Criar());
            }

            // All stamped budgets are written back through a single Update call.
            this.MovimentacaoRepositoryWrite.Update(orcamentosReferenciados);
        }
    }
}
