/*
 * Gives InformacaoTransacaoCarteiraDigitalDto an empty variant in which strings read as
 * string.Empty, Valor as zero, the flag as false and Impresso as an empty sequence. Pessoa and
 * Taxa return a newly built PessoaDtoNull or TaxaDtoNull on each read, so two reads never share an
 * object.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
	public class InformacaoTransacaoCarteiraDigitalDtoNull : InformacaoTransacaoCarteiraDigitalDto
	{
		[AllowNull]
		public override string CodigoAutorizacaoTransacao => string.Empty;
		
		[AllowNull]
		public override string Rede => string.Empty;
		
		[AllowNull]
		public override string Nsu => string.Empty;
		
		public override bool IsNsuValidoCancelamentoShipay => false;

		public override decimal Valor => decimal.Zero;

		[AllowNull]
		public override PessoaDto Pessoa => new PessoaDtoNull();
		
		[AllowNull]
		public override IEnumerable<string> Impresso => Enumerable.Empty<string>();

		[AllowNull]
		public override TaxaDto Taxa => new TaxaDtoNull();

		[AllowNull]
		public override string Tipo => string.Empty;
		
		[AllowNull]
		public override string EndToEndId => string.Empty;
		
		[AllowNull]
		public override string PspPagador => string.Empty;
	}
}
