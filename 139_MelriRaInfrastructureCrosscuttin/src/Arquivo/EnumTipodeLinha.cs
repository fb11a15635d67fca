/*
 * Numbers the kinds of line in a file layout from 1 to 7, from the file header through the segment
 * details to the file trailer.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo
{
	public enum EnumTipodeLinha
	{
        HeaderDeArquivo = 1,

        HeaderDeLote = 2,

        DetalheSegmentoP = 3,

        DetalheSegmentoQ = 4,

        DetalheSegmentoR = 5,

        TraillerDeLote = 6,

        TraillerDeArquivo = 7
    }
}
