namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces
{
    /// <summary>
    /// Card payment sent to the payment validator (VFP-e) through the fiscal integrator.
    /// </summary>
    public interface IVfpeEnviarPagamentoParametro
    {
        string Id { get; }
        string ChaveRequisicao { get; }
        string Estabelecimento { get; }
        string SerialPos { get; set; }
        string Cnpj { get; set; }
        decimal IcmsBase { get; }
        decimal TotalVenda { get; }
        IVfpeEnviarStatusPagamentoParametro VfpeEnviarStatusPagamentoParametro { get; }
    }
}
