/*
 * Turns an incoming electronic invoice DTO into a Movimentacao entity for the shared base service,
 * using the current user's configuration. A new DTO becomes a fresh entity. If it names a return
 * record, a background task stamps that record with the new movement's id. An existing DTO is
 * merged onto the stored movement when that movement is found. Every dependency except the return
 * repositories and the configuration reader goes to the base class.
 */
using System;
using MelriRa.Application.Core.AppServices.Bases.MovimentacoesModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class NotaFiscalEletronicaEntradaAppService : MovimentacaoDocumentoFiscalEletronicoBaseAppServiceBase, INotaFiscalEletronicaEntradaAppService
    {
        /// <summary>
        /// Return repositories and the configuration reader are used only here; the base class
        /// never receives them.
        /// </summary>
        private readonly IRepositoryWrite<Devolucao> _devolucaoRepositoryWrite;
        private readonly IRepositoryRead<Devolucao> _devolucaoRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        public NotaFiscalEletronicaEntradaAppService(
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IDomainService<InutilizacaoService> inutilizacaoService,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IRepositoryWrite<Inutilizacao> inutilizacaoRepositoryWrite,
            INotaFiscalEletronicaService documentoFiscalEletronicoService,
            IRepositoryWrite<Devolucao> devolucaoRepositoryWrite,
            IRepositoryRead<Devolucao> devolucaoRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IConsultarSituacaoService consultarSituacaoService)
            : base(
                produtoServicoEmpresaRepositoryRead,
                movimentacaoRepositoryRead,
                movimentacaoRepositoryWrite,
                sequenciaMovimentacaoRepositoryWrite,
                inutilizacaoService,
                configuracaoServidorRepositoryRead,
                inutilizacaoRepositoryWrite,
                documentoFiscalEletronicoService,
                consultarSituacaoService)
        {
            _devolucaoRepositoryWrite = devolucaoRepositoryWrite;
            _devolucaoRepositoryRead = devolucaoRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        /// <summary>
        /// The DTO is always projected first, so a full new entity exists before the transient or
        /// stored branch is chosen.
        /// </summary>
        protected override Movimentacao Morfar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            var movimentacao = NotaFiscalEletronicaEntradaProjection.MorfarNotaFiscalEletronicaEntrada(dto, usuarioIdentity.NomeUsuario, configuracao);

            // New DTOs never reach the repository lookup below, so only they can trigger the
            // return-record update.
            if (dto.IsTransient())
            {
                AtualizarDevolucao(dto, movimentacao, usuarioIdentity.NomeUsuario);
                return movimentacao;
            }

            // ObjectId.Parse throws a FormatException when dto.Id is not a valid 24-hex-digit
            // ObjectId, so an edited DTO must carry a well-formed id.
            var movimentacaoBase = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            // If no movement is stored under that id, the freshly projected entity is returned as
            // if it were new.
            return HelperObject.IsNotNull(movimentacaoBase)
                ? movimentacaoBase.Atualizar(movimentacao, usuarioIdentity.NomeUsuario)
                : movimentacao;
        }

        /// <summary>
        /// A null or empty DevolucaoId makes this a no-op. Otherwise the work runs off the caller's
        /// thread, and Morfar returns without waiting for it.
        /// </summary>
        private void AtualizarDevolucao(MovimentacaoDto dto, Movimentacao movimentacao, string nomeUsuario)
        {
            if (string.IsNullOrEmpty(dto.DevolucaoId))
                return;

            //ATUALIZAR A DEVOLUÇÃO SE EXISTIR EM SEGUNDO PLANO
            var task = new System.Threading.Tasks.Task(() =>
            {
                try
                {
                    // The id is parsed and loaded inside the try, so an unparsable reference or a
                    // missing record ends the task quietly.
                    var devolucao = _devolucaoRepositoryRead.GetById(dto.DevolucaoId.TryParseReferencia());

                    // The movement's Id is read when the task runs, so it gets whatever value the
                    // entity holds at that moment.
                    devolucao.SetarNotaDevolucao(nomeUsuario, movimentacao.Id);
                    _devolucaoRepositoryWrite.UpdateAsync(devolucao);
                }
                catch (Exception)
                {
                    //NÃO TRATA NADA
                    //Apenas não atualiza a devolução caso não a encontre
                }
            });

            // Start queues the task on the default scheduler. The return record may therefore be
            // updated before or after the caller saves the movement.
            task.Start();
        }
    }
}
