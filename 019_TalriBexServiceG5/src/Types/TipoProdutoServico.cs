/*
 * Old product/service split, marked Obsolete, so every use draws a build warning.
 */
using System;

namespace TalriBex.ServiceG5.Types
{
    [Obsolete("Enum descontinuado. Utilizar o Enum ProdutoOuServico")]
    public enum TipoProdutoServico
    {
        Produto = 0,
        Servico = 1,
    }
}
