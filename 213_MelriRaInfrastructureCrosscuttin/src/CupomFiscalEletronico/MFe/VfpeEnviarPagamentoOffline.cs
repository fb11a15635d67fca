namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    /// <summary>
    /// A payment stored while offline and sent later, with the ids the validator gave it, handed
    /// to the caller so that the receipt can be saved.
    /// </summary>
    public class VfpeEnviarPagamentoOffline
    {
        public VfpeEnviarPagamentoOffline(string idPdv, string idPagamento, string idRespostaFiscal, string idRespostaFiscalPdv)
        {
            IdPdv = idPdv;
            IdPagamento = idPagamento;
            IdRespostaFiscal = idRespostaFiscal;
            IdRespostaFiscalPdv = idRespostaFiscalPdv;
        }

        public string IdPdv { get; }
        public string IdPagamento { get; }
        public string IdRespostaFiscal { get; }
        public string IdRespostaFiscalPdv { get; }
    }
}
