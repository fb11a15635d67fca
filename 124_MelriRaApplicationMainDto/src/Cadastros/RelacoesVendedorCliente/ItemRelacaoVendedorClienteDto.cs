/*
 * Pairs a Cliente PessoaDto, which starts as PessoaDtoNull and rejects null, with a Remover flag
 * that defaults to false; neither member is virtual, and the class has no base type or Null
 * variant.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente
{
    using System;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

    public class ItemRelacaoVendedorClienteDto
    {
        private PessoaDto cliente = new PessoaDtoNull();
        public PessoaDto Cliente
        {
            get { return this.cliente; }
            set
            {
                if (value == null)              
                    throw new ArgumentNullException("value");
                
                this.cliente = value;
            }
        }


        public bool Remover { get; set; }
    }
}
