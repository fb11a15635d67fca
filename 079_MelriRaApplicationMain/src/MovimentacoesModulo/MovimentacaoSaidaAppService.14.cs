/*
 * Fetches one movement record by its string id from the read repository and projects it into one
 * of three DTO shapes. Each method parses the id as a MongoDB ObjectId, looks the record up, then
 * passes it to the matching MovimentacaoProjection method.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        public async Task<MovimentacaoGestaoEmpresarialDto> ObterMovimentacaoGestaoEmpresarial(string idMovimentacao)
        {
            // ObjectId.Parse throws if the id is not a valid 24-hex-digit ObjectId, so no
            // repository lookup happens for malformed input.
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(idMovimentacao));
            // Only this method runs its projection on a thread-pool task and awaits it; the other
            // two project on the caller's thread.
            var movimentacaoDto = await Task.Factory.StartNew(() => MovimentacaoProjection.ProjectedAsGestaoEmpresarialDto(movimentacao));
            return movimentacaoDto;
        }

        public async Task<MovimentacaoDto> ObterMovimentacao(string idMovimentacao)
        {
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(idMovimentacao));
            // With no await, this method runs synchronously and returns an already completed task.
            var movimentacaoDto = MovimentacaoProjection.ProjectedAsDto(movimentacao);
            return movimentacaoDto;
        }

        public async Task<MovimentacaoBaseDto> ObterMovimentacaoBase(string idMovimentacao)
        {
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(idMovimentacao));
            var movimentacaoDto = MovimentacaoProjection.ProjectedAsBaseDto(movimentacao);
            return movimentacaoDto;
        }
    }
}
