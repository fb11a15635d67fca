using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    /// <summary>
    /// A bank's collection wallet: its number, the code the bank prints and files, its kind and
    /// description.
    /// </summary>
    public interface ICarteira
    {
        IBanco Banco { get; set; }
        int NumeroCarteira { get; set; }
        string Codigo { get; set; }
        string Tipo { get; set; }
        string Descricao { get; set; }
    }
}
