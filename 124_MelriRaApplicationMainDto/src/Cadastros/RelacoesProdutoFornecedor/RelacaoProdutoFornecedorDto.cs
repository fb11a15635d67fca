/*
 * Groups a Fornecedor PessoaDto with its ItemRelacaoProdutoFornecedorDto entries; both members
 * start as placeholders and their setters reject null.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

    [KnownType(typeof(RelacaoProdutoFornecedorDtoNull))]
    public class RelacaoProdutoFornecedorDto : BaseDto
    {
        private PessoaDto fornecedor = new PessoaDtoNull();
        public virtual PessoaDto Fornecedor
        {
            get { return this.fornecedor; }
            set
            {
                if (value == null)              
                    throw new ArgumentNullException("value");
                
                this.fornecedor = value;
            }
        }

        /// <summary>
        /// IEnumerable covariance allows an empty List&lt;ItemRelacaoProdutoFornecedorDtoNull&gt;
        /// as the default. Because the member is exposed as IEnumerable, callers change the items
        /// by assigning a new sequence, and the setter keeps that exact reference.
        /// </summary>
        private IEnumerable<ItemRelacaoProdutoFornecedorDto> itens = new List<ItemRelacaoProdutoFornecedorDtoNull>();
        public virtual IEnumerable<ItemRelacaoProdutoFornecedorDto> Itens
        {
            get { return this.itens; }
            set
            {
                if (value == null)              
                    throw new ArgumentNullException("value");
                
                this.itens = value;
            }
        }
    }
}
