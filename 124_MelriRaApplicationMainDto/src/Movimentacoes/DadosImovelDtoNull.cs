/*
 * Overrides DadosImovelDto so both strings read as empty and Endereco returns a newly built
 * EnderecoDtoNull on each read.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
	public class DadosImovelDtoNull : DadosImovelDto
	{
		[AllowNull]
		public override string InscricaoFiscalImovel => string.Empty;

		[AllowNull]
		public override string CodigoCib => string.Empty;
		
		[AllowNull]
		public override MelriRa.Application.Main.Dto.Cadastros.Pessoas.EnderecoDto Endereco => new MelriRa.Application.Main.Dto.Cadastros.Pessoas.EnderecoDtoNull();
	}
}
