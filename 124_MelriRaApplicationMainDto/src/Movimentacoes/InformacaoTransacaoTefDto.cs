/*
 * Carries the data of one TEF card transaction: codes, network, amounts, cardholder, card,
 * installment count and text lines. Every property is virtual so a subclass can replace it.
 * Reference-typed properties start empty or as null-object instances.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;

using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Registers the null-object subclass with data-contract serialization, so an instance of it
    /// can travel where this type is declared.
    /// </summary>
    [KnownType(typeof(InformacaoTransacaoTefDtoNull))]
    public class InformacaoTransacaoTefDto
    {
        public virtual string CodigoAutorizacaoTransacao { get; set; } = string.Empty;
        public virtual decimal Saque { get; set; }
        public virtual string Rede { get; set; } = string.Empty;
        public virtual string Nsu { get; set; } = string.Empty;

        public virtual bool Debito { get; set; }
        public virtual decimal Valor { get; set; }
        public virtual decimal Desconto { get; set; }
        public virtual decimal Acrescimo { get; set; }
        public virtual PessoaDto Pessoa { get; set; } = new PessoaDtoNull();

        public virtual string NumeroCartao { get; set; } = string.Empty;
        public virtual string NomeCliente { get; set; } = string.Empty;
        public virtual string NomeAdministradora { get; set; } = string.Empty;
        public virtual int NumeroParcelas { get; set; }
        /// <summary>
        /// Starts as an empty sequence, so enumerating it needs no null check.
        /// </summary>
        public virtual IEnumerable<string> Impresso { get; set; } = Enumerable.Empty<string>();
        public virtual TaxaDto Taxa { get; set; } = new TaxaDtoNull();
        public virtual bool IsCartaoPos { get; set; } = false;
    }
}
