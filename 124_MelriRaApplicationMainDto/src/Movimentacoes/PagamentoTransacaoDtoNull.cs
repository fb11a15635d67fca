/*
 * Gives a PagamentoTransacaoDto whose getters return empty strings, zero, false or fresh
 * null-object instances. Setters inherited from the base still store values that these getters
 * ignore.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class PagamentoTransacaoDtoNull : PagamentoTransacaoDto
    {
        public override string Nsu { get { return string.Empty; } }

        public override string CodigoAutorizacaoTransacao { get { return string.Empty; } }

        public override string EndToEndId { get { return string.Empty; } }

        public override string NumeroCartao { get { return string.Empty; } }

        public override string Rede { get { return string.Empty; } }

        public override bool Debito { get { return false; } }

        public override decimal Valor { get { return 0; } }

        public override int NumeroParcelas { get { return 0; } }

        /// <summary>
        /// A new PessoaDtoNull is built on every read, so two reads return different references.
        /// The same holds for Taxa.
        /// </summary>
        public override Cadastros.Pessoas.PessoaDto Pessoa { get { return new Cadastros.Pessoas.PessoaDtoNull(); } }

        public override Cadastros.Pessoas.TaxaDto Taxa { get { return new Cadastros.Pessoas.TaxaDtoNull(); } }

        public override bool IsCarteiraDigital { get { return false; } }

        /// <summary>
        /// Zero lies outside the 3, 4 and 99 that the base computes, so this instance is
        /// distinguishable by CodigoSat.
        /// </summary>
        public override int CodigoSat { get { return 0; } }
    }
}
