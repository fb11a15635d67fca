/*
 * Describes one component of a product: a product reference and description, quantity, percentage,
 * stock reference and an optional flag. Every string property defaults to the empty string and
 * throws ArgumentNullException on null, so readers never have to check for null. The null variant
 * overrides each getter to return zero, empty or false. Its setters are still the base ones, so
 * assignments pass the null check but are never seen through the getters.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(ComponenteDtoNull))]
    public class ComponenteDto
    {
        /// <summary>
        /// Null is rejected here, so a missing reference must be sent as the empty string.
        /// </summary>
        public virtual string ProdutoReferencia
        {
            get { return _produtoReferencia; }
            set { _produtoReferencia = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private string _produtoReferencia = string.Empty;

        public virtual string ProdutoDescricao
        {
            get { return _produtoDescricao; }
            set { _produtoDescricao = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private string _produtoDescricao = string.Empty;

        public virtual decimal Quantidade { get; set; }

        public virtual decimal Percentual { get; set; }

        public virtual string EstoqueReferencia
        {
            get { return _estoqueReferencia; }
            set { _estoqueReferencia = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private string _estoqueReferencia = string.Empty;

        public virtual bool Opcional { get; set; }
    }

    /// <summary>
    /// Serves as the default placeholder: a caller that sets values on it will still read back
    /// zeros and empty strings.
    /// </summary>
    public class ComponenteDtoNull : ComponenteDto
    {
        public override string ProdutoReferencia => string.Empty;

        public override string ProdutoDescricao => string.Empty;

        public override decimal Quantidade => 0;

        public override string EstoqueReferencia => string.Empty;

        public override decimal Percentual => 0;

        public override bool Opcional => false;
    }
}
