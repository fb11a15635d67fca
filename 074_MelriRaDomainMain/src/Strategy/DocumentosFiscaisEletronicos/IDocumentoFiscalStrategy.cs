/*
 * Declares a fiscal-document strategy whose single method returns a string.
 */
namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public interface IDocumentoFiscalStrategy
    {
        string ConsultarSituacaoServico();
    }
}
