/*
 * Handles service invoice movements. Morfar builds a Movimentacao from the DTO and the user's
 * configuration, and Adicionar checks it and stores it. History requests go one of three ways by
 * status code: effectivation, cancellation or the base path. When the user's configuration has
 * TransmitirNotaFiscalServico off, effectivation and cancellation fall back to the base class.
 * When it is on, they go to the national electronic service if the server configuration's
 * environment type is Nacional, and otherwise to _notaFiscalServicoEletronicaAppService. Both
 * configurations are read again on every call, and inutilization only raises a domain event.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using System;
using System.Linq;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class NotaFiscalServicoAppService : MovimentacaoAppServiceBase, INotaFiscalServicoAppService
    {
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        /// <summary>
        /// Holds the V2 electronic service and is used whenever transmission is on and the
        /// environment type is anything other than Nacional.
        /// </summary>
        private readonly INotaFiscalServicoEletronicaV2AppService _notaFiscalServicoEletronicaAppService;
        private readonly INotaFiscalServicoEletronicaNacionalAppService _notaFiscalServicoEletronicaNacionalAppService;
        public NotaFiscalServicoAppService(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead, 
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead, INotaFiscalServicoEletronicaV2AppService notaFiscalServicoEletronicaAppService, INotaFiscalServicoEletronicaNacionalAppService notaFiscalServicoEletronicaNacionalAppService, IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead)
            :base(produtoServicoEmpresaRepositoryRead, movimentacaoRepositoryRead, movimentacaoRepositoryWrite, sequenciaMovimentacaoRepositoryWrite)
        {
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _notaFiscalServicoEletronicaAppService = notaFiscalServicoEletronicaAppService;
            _notaFiscalServicoEletronicaNacionalAppService = notaFiscalServicoEletronicaNacionalAppService;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
        }

        /// <summary>
        /// Projects the DTO with the user's configuration. A transient DTO yields the new entity as
        /// is. Otherwise the stored movement with the DTO's Id is loaded and updated from the
        /// projection, so an Id that is not a valid ObjectId makes ObjectId.Parse throw.
        /// </summary>
        protected override Movimentacao Morfar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            var movimentacao = NotaFiscalServicoProjection.MorfarNotaFiscalServico(dto, usuarioIdentity.NomeUsuario, configuracao);
            if(dto.IsTransient()) return movimentacao;
            return MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id)).Atualizar(movimentacao, usuarioIdentity.NomeUsuario);
        }
        
        public override Dto.Movimentacoes.MovimentacaoDto Adicionar(Dto.Movimentacoes.MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "dto");
            // Only transient DTOs are accepted, so the Morfar call below always takes its
            // new-entity branch.
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(),
                string.Format(Messages.exception_Invalido, "dto"));

            // The number check runs only when transmission is off. A clash needs the same number,
            // the same series and a situation other than Cancelado. For example, number 15 in
            // series 1 held only by a cancelled note is free again, but number 15 in series 1 held
            // in any other situation fails the assertion.
            if (!_configuracaoRepositoryRead.Get(usuarioIdentity).Saida.TransmitirNotaFiscalServico.Valor)
                AssertionConcern.AssertArgumentFalse(ObterMovimentacaoPorNumeroOrigemEmpresa(dto.Numero, new MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao.NotaFiscalServico(), usuarioIdentity.IdEmpresa)
                    .OfType<NotaFiscalServico>().Any(x => x.Serie == dto.Serie && !x.Situacao.Is<Cancelado>()),
                    string.Format("Número do documento '{0}' não disponível!", dto.Numero));

            var movimentacao = Morfar(dto, usuarioIdentity);
            // The entity built by Morfar is persisted and then projected back, so the returned DTO
            // reflects what was stored.
            MovimentacaoRepositoryWrite.Add(movimentacao);
            return MovimentacaoProjection.ProjectedAsDto(movimentacao);
        }

        public override Dto.Movimentacoes.MovimentacaoDto AdicionarHistoricoSync(HistoricoDto historicoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(historicoDto, "historicoDto");
            AssertionConcern.AssertArgumentLength(historicoDto.MovimentacaoReferencia, 1, Int32.MaxValue,
                string.Format(Messages.exception_Invalido, "HistoricoDto", GetType().Name));

            // Status code 2 goes to effectivation and code 4 to cancellation, and both may hand
            // off to an electronic service. Any other code takes the base history path.
            if (historicoDto.SituacaoMovimentacao.Codigo == 2)
                return EfetivarNotaFiscalServico(historicoDto.MovimentacaoReferencia, usuarioIdentity);
            if (historicoDto.SituacaoMovimentacao.Codigo == 4)
                return Cancelar(historicoDto, usuarioIdentity);
            
            return base.AdicionarHistoricoSync(historicoDto, usuarioIdentity);
        }

        /// <summary>
        /// Three-way choice: with transmission off, EfetivarBase is used; with transmission on and
        /// a Nacional environment, the national service is used; with transmission on and any other
        /// type, the other service is used. The electronic services receive only the company Id and
        /// the user name, not the whole identity.
        /// </summary>
        private MovimentacaoDto EfetivarNotaFiscalServico(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            if (!_configuracaoRepositoryRead.Get(usuarioIdentity).Saida.TransmitirNotaFiscalServico.Valor)
                return EfetivarBase(movimentacaoReferencia, usuarioIdentity);
            if (_configuracaoServidorRepositoryRead.Get(usuarioIdentity).NFe.TipoAmbienteNfse.Tipo == TipoAmbienteNfse.Nacional)
                return _notaFiscalServicoEletronicaNacionalAppService.Efetivar(movimentacaoReferencia, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
            return _notaFiscalServicoEletronicaAppService.Efetivar(movimentacaoReferencia, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// Same routing as EfetivarNotaFiscalServico, except that with transmission off the history
        /// is recorded through the base AdicionarHistoricoSync instead of EfetivarBase.
        /// </summary>
        private MovimentacaoDto Cancelar(HistoricoDto historicoDto, IUsuarioIdentity usuarioIdentity)
        {
            if (!_configuracaoRepositoryRead.Get(usuarioIdentity).Saida.TransmitirNotaFiscalServico.Valor)
                return base.AdicionarHistoricoSync(historicoDto, usuarioIdentity);
            if (_configuracaoServidorRepositoryRead.Get(usuarioIdentity).NFe.TipoAmbienteNfse.Tipo == TipoAmbienteNfse.Nacional)
                return _notaFiscalServicoEletronicaNacionalAppService.Cancelar(historicoDto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
            return _notaFiscalServicoEletronicaAppService.Cancelar(historicoDto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// Direct effectivation requests share the routing used for status code 2, so both entry
        /// points follow the transmission and environment settings.
        /// </summary>
        public override MovimentacaoDto EfetivarSync(string id, IUsuarioIdentity usuarioIdentity)
        {
            return EfetivarNotaFiscalServico(id, usuarioIdentity);
        }
        /// <summary>
        /// Raises InutilizouNotaFiscalServicoEvent with the given movement and returns an already
        /// completed task. Nothing is awaited, and the identity argument is not used.
        /// </summary>
        public Task InutilizarNotaFiscalServico(MovimentacaoBaseDto movimentacao, IUsuarioIdentity usuarioIdentity)
        {
            DomainEvent.Raise(new InutilizouNotaFiscalServicoEvent(movimentacao));
            return Task.CompletedTask;
        }
    }
}
