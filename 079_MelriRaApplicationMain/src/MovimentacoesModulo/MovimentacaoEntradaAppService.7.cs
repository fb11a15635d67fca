/*
 * Reads a movement record by its id string and projects it into one of three DTO shapes
 * (management, full or base), or changes its status. Reads go through the read repository and
 * writes through the write repository. To change the status, the record is loaded, its status is
 * overwritten from the DTO, only the newest history entry is appended with the user's name, and
 * then it is saved once and projected back.
 */
namespace MelriRa.Application.Main.MovimentacoesModulo
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Core.Contracts.AuxiliaresModulo;
    using Core.Contracts.CadastrosModulo;
    using Core.Contracts.MovimentacoesModulo;
    using Core.Projections.AuxiliaresProjection;
    using Core.Projections.CadastrosProjection.ProdutosServicos;
    using Core.Projections.MovimentacoesProjection;
    using Dto.Cadastros.ProdutosServicos;
    using Domain.Core;
    using Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
    using Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
    using Domain.Main.Aggregates.MovimentacoesAgg;
    using Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
/*Entrada*/
    using Domain.Main.Services.AuxiliaresSer;
    using Domain.Main.Services.MovimentacoesSer;
    using Domain.Main.Services.SugestoesCompraSer;
    using Dto.Entradas.SugestaoCompra;
    using Dto.Movimentacoes;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Service;
    using Infrastructure.Crosscutting.Enum;
    using Infrastructure.Crosscutting.Interfaces;
    using MongoDB.Bson;
    using Infrastructure.Crosscutting.Exceptions;
    using MelriRa.Infrastructure.Crosscutting.Sintegra;
    
    public partial class MovimentacaoEntradaAppService : IMovimentacaoEntradaAppService
    {
        public async Task<MovimentacaoGestaoEmpresarialDto> ObterMovimentacaoGestaoEmpresarial(string idMovimentacao)
        {
            // ObjectId.Parse throws a FormatException for a string that is not a valid
            // 24-character hex id, before the repository is queried.
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(idMovimentacao));

            // Only the projection runs on a thread-pool task; the repository read above has
            // already finished synchronously.
            var movimentacaoDto = await Task.Factory.StartNew(() => MovimentacaoProjection.ProjectedAsGestaoEmpresarialDto(movimentacao));

            return movimentacaoDto;
        }

        public async Task<MovimentacaoDto> ObterMovimentacao(String idMovimentacao)
        {
            // Follows the same id-parsing rule as the management view, but returns the full DTO
            // projection directly without starting a task.
            return MovimentacaoProjection.ProjectedAsDto(_movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(idMovimentacao)));
        }

        public async Task<MovimentacaoBaseDto> ObterMovimentacaoBase(string idMovimentacao)
        {
            return MovimentacaoProjection.ProjectedAsBaseDto(_movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(idMovimentacao)));
        }

        public async Task<MovimentacaoDto> AlterarSituacao(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao = _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));

            // The status is set first, from the DTO's status value, so the history entry added
            // next does not have to change it.
            movimentacao.SetarSituacao(SituacaoMovimentacaoProjection.Morfar(dto.Situacao));
            // LastOrDefault passes null to Morfar when Historicos is empty, and a null Historicos
            // list throws an ArgumentNullException.
            movimentacao.AdicionarHistoricoSemAlterarSituacao(HistoricoProjection.Morfar(dto.Historicos.LastOrDefault(), usuarioIdentity.NomeUsuario));

            // One update persists both the new status and the appended history entry.
            _movimentacaoRepositoryWrite.Update(movimentacao);

            // Projects the in-memory entity that was just modified rather than re-reading it from
            // the repository.
            return await Task.Factory.StartNew(() => MovimentacaoProjection.ProjectedAsDto(movimentacao));
        }
    }
}
