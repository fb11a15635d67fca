/*
 * Replicates company product/service records, either from one IProdutoServicoEmpresa or one page
 * at a time for an EmitenteTributacao under a head-office id. It also derives that
 * EmitenteTributacao from an emitter Pessoa.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.CadastrosSer
{
    public interface IProdutoServicoEmpresaService
    {
        IEnumerable<ProdutoServicoEmpresa> Replicar(IProdutoServicoEmpresa produtoServicoEmpresa);
        /// <summary>
        /// Paging uses a short page number and an int page size.
        /// </summary>
        IEnumerable<ProdutoServicoEmpresa> Replicar(EmitenteTributacao emitenteTributacao, short pagina, int numeroRegistros, ObjectId idMatriz);
        EmitenteTributacao ObterEmitenteTributacao(Aggregates.CadastrosAgg.Pessoas.Pessoa emitente);
    }
}
