/*
 * Holds one product line of a delivery control: ordered, delivered and returned quantities plus
 * descriptive product data. The pending amount is always derived from those three quantities and
 * never stored. The two increment methods are the only public way to change quantities after
 * construction, and each checks the new amount against current state before adding it. The full
 * constructor validates references, quantities and required text through AssertionConcern before
 * assigning anything.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega
{
    public class ControleEntregaItem
    {
        #region Properties

        /// <summary>
        /// Setters are protected, so outside code can change quantities only through the increment
        /// methods below.
        /// </summary>
        public virtual decimal PrecoUnitario { get; protected set; }
        public virtual ObjectId MovimentacaoReferencia { get; protected set; }
        public virtual ObjectId ProdutoEmpresaReferencia { get; protected set; }
        public virtual decimal Quantidade { get; protected set; }
        public virtual decimal QuantidadeDevolvida { get; protected set; }
        public virtual decimal QuantidadeEntregue { get; protected set; }
        public virtual string ProdutoDescricao { get; protected set; }
        public virtual string CodigoInterno { get; protected set; }
        public virtual string UnidadeMedida { get; protected set; }
        public virtual string Localizacao { get; protected set; }
        public virtual string Marca { get; protected set; }

        public virtual decimal QuantidadePendente
        {
            get
            {
                // Returned units count as pending again. For example, 10 ordered, 7 delivered and
                // 2 returned gives (10 - 7) + 2 = 5 pending.
                return (Quantidade - QuantidadeEntregue) + QuantidadeDevolvida;
            }
        }

        #endregion

        #region Methods

        public virtual void IncrementarQuantidadeEntregue(decimal quantidadeEntregue)
        {
            // The check uses the pending amount before this delivery is added. With 5 pending,
            // delivering 5 passes and leaves 0 pending, while delivering 6 fails.
            AssertionConcern.AssertArgumentTrue(quantidadeEntregue <= QuantidadePendente, "Quantidade entregue não pode ser maior que a quantidade pendente.");
            QuantidadeEntregue = QuantidadeEntregue + quantidadeEntregue;
        }

        public virtual void IncrementarQuantidadeDevolvida(decimal quantidadeDevolvida)
        {
            // The amount is compared with the total delivered so far. With 7 delivered, returning
            // 3 passes, and pending rises by 3 through the formula above.
            AssertionConcern.AssertArgumentTrue(quantidadeDevolvida <= QuantidadeEntregue, "Quantidade devolvida não pode ser maior que a quantidade entregue.");
            QuantidadeDevolvida = QuantidadeDevolvida + quantidadeDevolvida;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Sets nothing and runs no checks, so both references are default ObjectIds, all
        /// quantities are zero and all strings are null.
        /// </summary>
        public ControleEntregaItem()
        {
        }

        public ControleEntregaItem(
              ObjectId movimentacaoReferencia
            , ObjectId produtoEmpresaReferencia
            , decimal quantidadeDevolvida
            , decimal quantidadeEntregue
            , decimal quantidade
            , string produtoDescricao
            , string codigoInterno
            , string unidadeMedida
            , string localizacao
            , decimal precoUnitario
            , string marca
            )
        {
            // Both references must be non-default, or the assertion fails with the Invalido
            // message naming the field and this type.
            AssertionConcern.AssertArgumentFalse(movimentacaoReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "MovimentacaoReferencia", this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(produtoEmpresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "ProdutoEmpresaReferencia", this.GetType().Name));
            // Quantidade must be strictly positive, while the delivered and returned amounts may
            // start at zero.
            AssertionConcern.AssertArgumentTrue(quantidade > 0, string.Format(Messages.exception_Invalido, "Quantidade", this.GetType().Name));
            AssertionConcern.AssertArgumentTrue(quantidadeDevolvida >= 0, string.Format(Messages.exception_Invalido, "QuantidadeDevolvida", this.GetType().Name));
            AssertionConcern.AssertArgumentTrue(quantidadeEntregue >= 0, string.Format(Messages.exception_Invalido, "QuantidadeEntregue", this.GetType().Name));
            // The null check runs first so a null value gets the NaoPodeSerNulo message, and only
            // an empty string falls through to the Invalido message.
            AssertionConcern.AssertArgumentNotNull(produtoDescricao, string.Format(Messages.exception_NaoPodeSerNulo, "ProdutoDescricao", this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(produtoDescricao), string.Format(Messages.exception_Invalido, "ProdutoDescricao", this.GetType().Name));
            AssertionConcern.AssertArgumentNotNull(codigoInterno, string.Format(Messages.exception_NaoPodeSerNulo, "CodigoInterno", this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(codigoInterno), string.Format(Messages.exception_Invalido, "CodigoInterno", this.GetType().Name));
            AssertionConcern.AssertArgumentNotNull(unidadeMedida, string.Format(Messages.exception_NaoPodeSerNulo, "UnidadeMedida", this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(unidadeMedida), string.Format(Messages.exception_Invalido, "UnidadeMedida", this.GetType().Name));

            MovimentacaoReferencia = movimentacaoReferencia;
            ProdutoEmpresaReferencia = produtoEmpresaReferencia;
            ProdutoDescricao = produtoDescricao;
            Quantidade = quantidade;
            QuantidadeDevolvida = quantidadeDevolvida;
            QuantidadeEntregue = quantidadeEntregue;
            CodigoInterno = codigoInterno;
            UnidadeMedida = unidadeMedida;
            // Localizacao, PrecoUnitario and Marca are stored without any validation, so they may
            // be null or any value.
            Localizacao = localizacao;
            PrecoUnitario = precoUnitario;
            Marca = marca;
        }
        
        #endregion
    }
}
