/*
 * Holds a delivery-control record made of Empresa, Cliente, Numero, Itens and two text fields,
 * each starting as a null-object or empty value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class ControleEntregaGarantiaEntregaPendenteDto
    {
        public virtual PessoaDto Empresa { get; set; } = new PessoaDtoNull();
        public virtual PessoaDto Cliente { get; set; } = new PessoaDtoNull();
        public virtual int Numero { get; set; }
        /// <summary>
        /// The empty sequence of the null-item subtype fits here through IEnumerable covariance,
        /// and it yields no elements.
        /// </summary>
        public virtual IEnumerable<ControleEntregaItemDto> Itens { get; set; } = Enumerable.Empty<ControleEntregaItemDtoNull>();
        public virtual String MovimentacoesReferenciadas { get; set; } = string.Empty;
        public virtual String Observacao { get; set; } = string.Empty;
    }
}
