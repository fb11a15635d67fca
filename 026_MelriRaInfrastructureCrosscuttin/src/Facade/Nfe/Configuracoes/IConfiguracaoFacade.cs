using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes
{
    /// <summary>
    /// Web-service settings of the issuer: environment, emission type, document type, CSC and certificate.
    /// </summary>
    public interface IConfiguracaoFacade
    {
        int TipoAmbiente { get; }
        int TipoEmissao { get; }
        TipoDocumento TipoDocumento { get; set; }
        string CSC { get; }
        string IdentificadorCSC { get; }
        bool GerarNovosCodigosPagamentoNt2020006 { get; }
        bool GerarQRVersao3Nt2025001 { get; }
        bool GerarCamposReferenteReformaTributariaConsumo { get; }
        TConfiguracaoNfe Obter<TConfiguracaoNfe>() where TConfiguracaoNfe : class;
    }
}
