/*
 * Describes one assembly composition: the composite product, its component lines, the summed cost
 * and sale values of those components, how many can be assembled, the requested quantity, stock
 * data and a price-update flag. Every reference-typed member starts as a null-object (empty
 * product, empty component list, empty stock), and each setter throws ArgumentNullException on
 * null. Consumers can therefore read them without null checks. KnownType registers the null-object
 * subclass for data-contract serialization.
 */
using NullGuard;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;


namespace MelriRa.Application.Main.Dto.Entradas.Composicoes
{
    [KnownType(typeof(ComposicaoMontagemDtoNull))]
    public class ComposicaoMontagemDto : BaseDto
    {
        public virtual bool AtualizarPreco { get; set; } = false;

        [AllowNull]
        public virtual ProdutoServicoEmpresaDto Composicao
        {
            get { return _composicao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _composicao = value;
            }
        }

        [AllowNull]
        public virtual IEnumerable<ComponenteMontagemDto> Componentes 
        {
            get { return _itens; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _itens = value;
            }
        }


        public virtual decimal ValorCustoComponentes { get; set; }


        public virtual decimal ValorVendaComponentes { get; set; }


        public virtual decimal QuantidadeDisponivelParaMontar { get; set; }


        public virtual decimal Quantidade { get; set; }

        public virtual EstoqueDto Estoque
        {
            get { return _estoque; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _estoque = value;
            }
        }

        private ProdutoServicoEmpresaDto _composicao = new ProdutoServicoEmpresaDtoNull();
        /// <summary>
        /// An empty list of the null-object component type, exposed as
        /// IEnumerable&lt;ComponenteMontagemDto&gt; through covariance, so enumerating a new
        /// composition yields nothing.
        /// </summary>
        private IEnumerable<ComponenteMontagemDto> _itens = new List<ComponenteMontagemDtoNull>();
        private EstoqueDto _estoque = new EstoqueDtoNull();
    }
}
