/*
 * Null-object form of InformacaoTransacaoTefDto: each overridden getter returns a fixed empty
 * value, meaning empty strings, zero amounts and installments, false flags and an empty print
 * sequence, so callers can read it without null checks.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class InformacaoTransacaoTefDtoNull: InformacaoTransacaoTefDto
    {
        public override string CodigoAutorizacaoTransacao => string.Empty;

        public override decimal Saque => decimal.Zero;

        public override string Rede => string.Empty;

        public override string Nsu => string.Empty;

        public override bool Debito => false;

        public override decimal Valor => decimal.Zero;

        public override decimal Desconto => decimal.Zero;

        public override decimal Acrescimo => decimal.Zero;

        /// <summary>
        /// Pessoa and Taxa build a new null instance on every read, so changes made to a returned
        /// object are not kept for the next read.
        /// </summary>
        public override PessoaDto Pessoa => new PessoaDtoNull();

        public override string NumeroCartao => string.Empty;

        public override string NomeCliente => string.Empty;

        public override string NomeAdministradora => string.Empty;

        public override int NumeroParcelas => 0;

        public override IEnumerable<string> Impresso => Enumerable.Empty<string>();
        
        public override TaxaDto Taxa => new TaxaDtoNull();

        public override bool IsCartaoPos => false;
    }
}
