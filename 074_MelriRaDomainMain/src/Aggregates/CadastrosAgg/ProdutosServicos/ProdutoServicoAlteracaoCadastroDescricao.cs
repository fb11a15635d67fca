/*
 * Same shape as the code variant, except that this type marks the stored previous value as an old
 * description. Construction passes the value and validity period unchanged to the base.
 */
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public class ProdutoServicoAlteracaoCadastroDescricao : ProdutoServicoAlteracaoCadastro
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServicoAlteracaoCadastroDescricao(string valorAnterior, DateTime dataInicio, DateTime dataFim)
            : base(valorAnterior, dataInicio, dataFim)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServicoAlteracaoCadastroDescricao()
        {

        }
    }
}
