/*
 * Groups a Vendedor PessoaDto with a sequence of ItemRelacaoVendedorClienteDto entries; both start
 * non-null and both setters throw ArgumentNullException on null. The KnownType attribute lets the
 * Null subclass be deserialized where this type is declared.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

    [KnownType(typeof(RelacaoVendedorClienteDtoNull))]
    public class RelacaoVendedorClienteDto : BaseDto
    {
        private PessoaDto vendedor = new PessoaDtoNull();
        public virtual PessoaDto Vendedor
        {
            get { return this.vendedor; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                
                this.vendedor = value;
            }
        }

        /// <summary>
        /// The default is an empty List typed to the item class itself; assigning a sequence
        /// replaces this reference without copying it.
        /// </summary>
        private IEnumerable<ItemRelacaoVendedorClienteDto> clientes = new List<ItemRelacaoVendedorClienteDto>();
        public virtual IEnumerable<ItemRelacaoVendedorClienteDto> Clientes
        {
            get { return this.clientes; }
            set
            {
                if (value == null)              
                    throw new ArgumentNullException("value");
                
                this.clientes = value;
            }
        }
    }
}
