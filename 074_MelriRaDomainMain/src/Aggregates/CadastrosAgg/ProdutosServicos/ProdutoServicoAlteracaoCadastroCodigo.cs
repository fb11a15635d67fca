/*
 * Marks a stored previous value as an old product/service code. It adds no members, so only the
 * concrete type tells it apart from the description variant, and both constructors simply forward
 * to the base.
 */
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public class ProdutoServicoAlteracaoCadastroCodigo : ProdutoServicoAlteracaoCadastro
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServicoAlteracaoCadastroCodigo(string valorAnterior, DateTime dataInicio, DateTime dataFim)
            : base(valorAnterior, dataInicio, dataFim)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServicoAlteracaoCadastroCodigo()
        {

        }
    }
}
