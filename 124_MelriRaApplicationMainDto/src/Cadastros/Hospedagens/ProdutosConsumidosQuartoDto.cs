/*
 * Carries one product consumed in a room: text identifiers, a description, a quantity and a unit
 * price, on top of the EntityDto base. KnownType registers ProdutosConsumidosQuartoDtoNull for
 * data-contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Hospedagens
{
    [KnownType(typeof(ProdutosConsumidosQuartoDtoNull))]
    public  class ProdutosConsumidosQuartoDto : EntityDto
    {
        private string _produtoDescricao = string.Empty;
        public virtual string ProdutoDescricao
        {
            get => _produtoDescricao!;
            // Each string setter throws on null and each field starts empty, so none of the three
            // text properties ever reads null.
            set => _produtoDescricao = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string _produtoCodigo = string.Empty;
        public virtual string ProdutoCodigo 
        { 
            get => _produtoCodigo!; 
            set => _produtoCodigo = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string _produtoReferencia = string.Empty;
        public virtual string ProdutoReferencia
        {
            get => _produtoReferencia!;
            set => _produtoReferencia = value ?? throw new ArgumentNullException(nameof(value));
        }
        public virtual decimal QuantidadeConsumida { get; set; }
        public virtual decimal PrecoUnitario { get; set; }
    }
}
