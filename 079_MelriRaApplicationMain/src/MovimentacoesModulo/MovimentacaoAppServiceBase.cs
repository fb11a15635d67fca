/*
 * Provides shared application-service logic for movimentações, where each write loads or builds a
 * Movimentacao domain model, persists it through the write repository and projects it back to a
 * MovimentacaoDto. Adicionar and Atualizar rely on the abstract Morfar, which each subclass
 * supplies to turn a DTO into a model, while Efetivar and AdicionarHistorico load an existing
 * record by its ObjectId and change it through domain methods. The async entry points run the
 * matching synchronous methods on a task started with Task.Factory.StartNew. Protected helpers
 * query the read repositories with specifications by number, origin, situation code and company.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Projections.CadastrosProjection.CategoriasProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.CategoriasProdutosServicos;
using MelriRa.Domain.Core.Model;
using MelriRa.Domain.Core.Specification;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Empresas;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.EntregaCaixa;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Pagamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.Model.Tefs;
using MelriRa.Infrastructure.Crosscutting.Model.FechamentosMensais;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.LogisticaReversa;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormaLancamentos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Core.Repositories;
using MelriRa.Application.Core.Projections.NotificationMensages;
using MelriRa.Application.Core.Projections.PedidosModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Dre.Banco;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.InventarioEstoque;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Base class for movimentação services; derived classes must implement Morfar and may override
    /// the virtual operations.
    /// </summary>
    public abstract class MovimentacaoAppServiceBase
    {
        /// <summary>
        /// Read and write repositories are set once in the constructor and shared by every
        /// operation and derived class.
        /// </summary>
        protected readonly IProdutoServicoEmpresaRepositoryRead ProdutoServicoEmpresaRepositoryRead;
        protected readonly IMovimentacaoRepositoryRead MovimentacaoRepositoryRead;
        protected readonly IMovimentacaoRepositoryWrite MovimentacaoRepositoryWrite;
        protected readonly ISequenciaMovimentacaoRepositoryWrite SequenciaMovimentacaoRepositoryWrite;

        /// <summary>
        /// Stores the injected repositories as given, with no null checks here.
        /// </summary>
        protected MovimentacaoAppServiceBase(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacao)
        {
            ProdutoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            MovimentacaoRepositoryRead = movimentacaoRepositoryRead;
            MovimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            SequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacao;
        }


        /// <summary>
        /// Runs Adicionar on a separate task; an exception thrown inside it surfaces when the
        /// returned task is awaited.
        /// </summary>
        public virtual async Task<MovimentacaoDto> AdicionarAsync(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var retornado = await Task<MovimentacaoDto>.Factory.StartNew(() =>
             {
                 return this.Adicionar(dto, usuarioIdentity);
             });
            return retornado;
        }

        public virtual async Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var retornado = await Task<MovimentacaoDto>.Factory.StartNew(() =>
            {
                return this.Atualizar(dto, usuarioIdentity);
            });
            return retornado;
        }

        /// <summary>
        /// Calls EfetivarSync rather than EfetivarBase, so an override of EfetivarSync in a
        /// subclass also applies to this async path.
        /// </summary>
        public async Task<MovimentacaoDto> Efetivar(string idMovimentacao, IUsuarioIdentity usuarioIdentity)
        {
            var retornado = await Task<MovimentacaoDto>.Factory.StartNew(() =>
            {
                return this.EfetivarSync(idMovimentacao, usuarioIdentity);
            });
            return retornado;
        }

        public virtual async Task<MovimentacaoDto> AdicionarHistorico(HistoricoDto historicoDto, IUsuarioIdentity usuarioIdentity)
        {
            var result = await Task<MovimentacaoDto>.Factory.StartNew(() =>
            {
                return this.AdicionarHistoricoSync(historicoDto, usuarioIdentity);
            });
            return result;
        }


        /// <summary>
        /// Fails on a null DTO before Morfar runs; the subclass model is added, then projected
        /// back.
        /// </summary>
        public virtual MovimentacaoDto Adicionar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "MovimentacaoDto");
            var model = Morfar(dto, usuarioIdentity);
            MovimentacaoRepositoryWrite.Add(model);
            var retornado = MovimentacaoProjection.ProjectedAsDto(model);

            // The projected items are replaced with an empty sequence, so callers get the header
            // data without item details.
            retornado.Itens = Enumerable.Empty<ItemDtoNull>();
            return retornado;
        }

        public virtual MovimentacaoDto Atualizar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "MovimentacaoDto");
            // An update needs an existing record, so a DTO whose IsTransient() is true is rejected
            // with the exception_Invalido message.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Resources.Messages.exception_Invalido, "MovimentacaoDto"));

            var model = Morfar(dto, usuarioIdentity);
            MovimentacaoRepositoryWrite.Update(model);
            var retornado = MovimentacaoProjection.ProjectedAsDto(model);

            retornado.Itens = Enumerable.Empty<ItemDtoNull>();
            return retornado;
        }
        
        /// <summary>
        /// Virtual hook that lets subclasses change effectuation while still reusing EfetivarBase.
        /// </summary>
        public virtual MovimentacaoDto EfetivarSync(string id, IUsuarioIdentity usuarioIdentity)
        {
            return EfetivarBase(id, usuarioIdentity);
        }

        protected MovimentacaoDto EfetivarBase(string idMovimentacao, IUsuarioIdentity usuarioIdentity)
        {
            // ObjectId.Parse throws on a string that is not a valid ObjectId, so a malformed id
            // fails before any repository work.
            var movimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(idMovimentacao));
            // The domain model records the effectuation with the user's name, and Update then
            // persists the changed aggregate.
            movimentacao.Efetivar(usuarioIdentity.NomeUsuario);
            MovimentacaoRepositoryWrite.Update(movimentacao);

            var retornado = MovimentacaoProjection.ProjectedAsDto(movimentacao);
            retornado.Itens = Enumerable.Empty<ItemDtoNull>();

            return retornado;
        }

        /// <summary>
        /// Adds a history entry to the movimentação named by historicoDto.MovimentacaoReferencia
        /// and saves the whole aggregate.
        /// </summary>
        public virtual MovimentacaoDto AdicionarHistoricoSync(HistoricoDto historicoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(historicoDto, "historicoDto");

            var movimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(historicoDto.MovimentacaoReferencia));
            // The history entry is built from the DTO together with the current user's name.
            var historico = HistoricoProjection.Morfar(historicoDto, usuarioIdentity.NomeUsuario);

            movimentacao.AdicionarHistorico(historico);
            MovimentacaoRepositoryWrite.Update(movimentacao);
            // Unlike Adicionar, Atualizar and EfetivarBase, this path returns the projection
            // without clearing Itens.
            var retornado = MovimentacaoProjection.ProjectedAsDto(movimentacao);

            return retornado;
        }
        #region ObterReferenciados

        protected IEnumerable<ProdutoServicoEmpresa> ObterProdutosServicosReferenciadosNosItens(Movimentacao dto, IUsuarioIdentity usuarioIdentity)
        {

            // Collects the ProdutoServicoReferencia of every item and fetches the matching company
            // products in a single query scoped by usuarioIdentity.
            return ProdutoServicoEmpresaRepositoryRead.GetInProdutoServico(y => y.Id, dto.Itens.Select(x => x.ProdutoServico.ProdutoServicoReferencia), usuarioIdentity).ToListEmptyWhenNull();
        }

        protected IEnumerable<Movimentacao> ObterMovimentacoesAguardandoPorNumero(long numero, OrigemPesquisaMovimentacao origem, string empresaReferencia)
        {
            // Uses situation code 1 with the origin code and number, then narrows that
            // specification to one company with PorEmpresa.
            return MovimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorEmpresa(MovimentacaoSpecification.PorOrigemSituacaoNumero(1, origem.Codigo, numero), empresaReferencia));
        }

        protected IEnumerable<Movimentacao> ObterMovimentacaoPorNumeroOrigem(long numero, OrigemPesquisaMovimentacao origem)
        {
            // Same number and origin lookup as above but with situation code 99 and no company
            // filter, so matches can come from any company.
            return MovimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorOrigemSituacaoNumero(99, origem.Codigo, numero));
        }
        protected IEnumerable<Movimentacao> ObterMovimentacaoPorNumeroOrigemEmpresa(long numero, OrigemPesquisaMovimentacao origem,string idEmpresa)
        {
            // Variant that takes situation code 99 and the company id in a single combined
            // specification instead of wrapping with PorEmpresa.
            return MovimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorOrigemSituacaoNumeroEmpresa(99, origem.Codigo, numero, idEmpresa));
        }

        #endregion
        #region Abstract

        /// <summary>
        /// Subclasses convert the DTO into a Movimentacao for the given user; both Adicionar and
        /// Atualizar persist exactly what this returns.
        /// </summary>
        protected abstract Movimentacao Morfar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity);

        #endregion

    }
}
