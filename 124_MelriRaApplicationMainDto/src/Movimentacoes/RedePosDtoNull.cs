/*
 * Overrides the RedePosDto members shown here with fixed empty, zero or null-object values. Pessoa
 * and Taxa build a new null instance on every read, so repeated reads never return the same
 * reference.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class RedePosDtoNull : RedePosDto
    {
        public override Cadastros.Pessoas.PessoaDto Pessoa { get { return new Cadastros.Pessoas.PessoaDtoNull(); } }

        public override string Descricao { get { return string.Empty; } }

        public override int OperacaoRedePos { get { return 0; } }

        public override decimal Valor { get { return 0M; } }

        public override string CodigoAutorizacao { get { return string.Empty; } }

        public override string CodigoPagamentoNsu { get { return string.Empty; } }

        public override Cadastros.Pessoas.TaxaDto Taxa { get { return new Cadastros.Pessoas.TaxaDtoNull(); } }
    }
}
