/*
 * Event object that carries an XML file path, stored without any check, so it may be null or
 * empty.
 */
namespace Otus.Infraestrutura.Events
{
    public class GravouRelacaoProdutoFornecedorEvent
    {
        public GravouRelacaoProdutoFornecedorEvent(string caminhoArquivoXml)
        {
            CaminhoArquivoXml = caminhoArquivoXml;
        }
        public string CaminhoArquivoXml { get; set; }
    }
}
