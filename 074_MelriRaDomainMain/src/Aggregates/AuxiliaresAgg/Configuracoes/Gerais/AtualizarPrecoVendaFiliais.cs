using System.Diagnostics.CodeAnalysis;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    /// <summary>
    /// Yes/no setting. When true, price changes at the head office are meant to propagate to
    /// branches.
    /// </summary>
    public class AtualizarPrecoVendaFiliais : Tipos.Boleano
    {
        #region .: CONSTRUTORES :.

        /// <summary>
        /// Construtor da alterar preco venda filiais
        /// </summary>
        /// <param name="valor"></param>
        public AtualizarPrecoVendaFiliais(bool valor)
            : base(valor, "Atualizar o preço de venda nas filiais quando for alterado na matriz")
        {
        }

        /// <summary>
        /// Construtor padrão do AtualizarPrecoVendaFiliais
        /// </summary>
        [SuppressMessage("ReSharper", "PublicConstructorInAbstractClass")]
        public AtualizarPrecoVendaFiliais()
        {
        }

        #endregion
    }
}
