using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Module
{
    /// <summary>
    /// A module of the system that a profile can restrict: its code, its name and the codes of the
    /// rights (Right.Direitos) it offers. Each module is a subclass with a parameterless
    /// constructor, so it can be named as a type argument and created with new().
    /// </summary>
    public abstract class Modulo
    {
        protected Modulo(int codigo, string descricao, params int[] direitos)
        {
            Codigo = codigo;
            Descricao = descricao;
            CodigosDireitos = direitos ?? new int[0];
        }

        public int Codigo { get; }

        public string Descricao { get; }

        /// <summary>
        /// The longer name shown in lists of modules; the plain name unless a module says more.
        /// </summary>
        public virtual string DescricaoDetalhada => Descricao;

        public IReadOnlyList<int> CodigosDireitos { get; }
    }
}
