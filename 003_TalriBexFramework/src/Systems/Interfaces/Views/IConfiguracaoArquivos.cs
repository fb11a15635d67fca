/*
 * Settable file options: five folder paths, one per document kind (purchase notes, inbound and
 * outbound NF-e, NFC-e, CF-e), plus two flags about cost price and barcode identifiers.
 */
namespace TalriBex.Framework.Systems.Interfaces.Views
{
    public interface IConfiguracaoArquivos
    {
        string CaminhoArquivosNotasDeCompra { get; set; }
        string CaminhoArquivosNfeEntrada { get; set; }
        string CaminhoArquivosNfeSaida { get; set; }
        string CaminhoArquivosNfce { get; set; }
        string CaminhoArquivosCfe { get; set; }

        bool UtilizarPrecoUltimaCompraNoPrecoDeCusto { get; set; }
        bool UtilizarCodigoDeBarrasComoIdentificador { get; set; }
    }
}
