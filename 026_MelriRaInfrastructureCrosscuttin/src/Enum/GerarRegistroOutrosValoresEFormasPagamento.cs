namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Whether and how an accounting file writes the records of other amounts and payment forms.
    /// </summary>
    public enum GerarRegistroOutrosValoresEFormasPagamento
    {
        NaoGerar = 0,
        CompoemValorContabil = 1,
        GerarApenasEmCuponsFiscaisEletronicos = 2,
        AgruparCartoes = 3,
        GerarSomenteParaPagamentosEmCartao = 4,
        GerarPagamentosCartao = 5
    }
}
