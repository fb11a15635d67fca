/*
 * Holds one component line of an assembly composition: the quantity needed, its cost value and the
 * company product it points to. The product starts as a null-object, so reads return a non-null
 * value before any assignment. KnownType lets data-contract serialization accept the null-object
 * subclass where this type is expected.
 */
using NullGuard;
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;


namespace MelriRa.Application.Main.Dto.Entradas.Composicoes
{
    [KnownType(typeof(ComponenteMontagemDtoNull))]
    public class ComponenteMontagemDto : BaseDto
    {
        public virtual decimal QuantidadeNecessaria { get; set; }
        public virtual decimal ValorCusto { get; set; }
        /// <summary>
        /// Despite AllowNull, the setter rejects null with ArgumentNullException, so the default
        /// null-object is the only absent value.
        /// </summary>
        [AllowNull]
        public virtual ProdutoServicoEmpresaDto ProdutoServicoEmpresa 
        {
            get { return _produtoServicoEmpresa; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _produtoServicoEmpresa = value;
            } 
        }

        private ProdutoServicoEmpresaDto _produtoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
    }
}
