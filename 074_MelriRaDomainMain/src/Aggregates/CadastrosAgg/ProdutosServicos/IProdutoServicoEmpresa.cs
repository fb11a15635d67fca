/*
 * Read-only view of a ProdutoServico tied to one EmpresaReferencia, carrying its Preco,
 * ValorCusto, NcmNbs and the DisponivelApp and Vendavel flags. Replicar is the only method, and it
 * returns a concrete ProdutoServicoEmpresa when given an EmitenteTributacao.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public interface IProdutoServicoEmpresa
    {
        ObjectId EmpresaReferencia { get; }
        ProdutoServico ProdutoServico { get; }
        Preco Preco { get; }

        ProdutoServicoEmpresa Replicar(EmitenteTributacao emitenteTributacao);

        decimal ValorCusto { get; }

        NCMNBS NcmNbs { get; }

        bool DisponivelApp { get; }

        bool Vendavel { get; }
    }
}
