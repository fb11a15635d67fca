/*
 * Per-bank print layout: a line and a column for the numeric value, both written-value lines, the
 * payee and the city, plus columns only for day, month and year. BematechDefault.CarregarBancos
 * fills it.
 */
namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces
{
    public interface IChequeBanco
    {
        int CodigoBanco { get; set; }
        int LinhaValorNumerico { get; set; }
        int ColunaValorNumerico { get; set; }
        int LinhaValorExtensoUm { get; set; }
        int ColunaValorExtensoUm { get; set; }
        int LinhaValorExtensoDois { get; set; }
        int ColunaValorExtensoDois { get; set; }
        int LinhaFavorecido { get; set; }
        int ColunaFavorecido { get; set; }
        int LinhaCidade { get; set; }
        int ColunaCidade { get; set; }
        int ColunaDia { get; set; }
        int ColunaMes { get; set; }
        int ColunaAno { get; set; }
    }
}
