using System;

namespace TalriBex.IxdeTor.Types
{
    /// <summary>
    /// Enum que define tipo do cadastro da pessoa.
    /// </summary>
    public enum TipoCadastroPessoa
    {
        /// <summary>
        /// 0 = Sem tipo definido
        /// </summary>
        Nenhuma,
        /// <summary>
        /// 1 = Vendedor
        /// </summary>
        Vendedor,
        /// <summary>
        /// 2 = Funcionario
        /// </summary>
        Funcionario,
        /// <summary>
        /// 3 = Fornecedor
        /// </summary>
        Fornecedor,
        /// <summary>
        /// 4 = Distribuidor
        /// </summary>
        Distribuidor,
        /// <summary>
        /// 5 = Cliente
        /// </summary>
        Cliente,
        Transportadora = 6
    }
}
