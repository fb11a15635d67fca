/*
 * Stores a selected template through Tipos.Selecao as a reference and its description, with a
 * fixed label; the empty constructor supplies none.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloEmailNotaFiscalServicoEletronica : Tipos.Selecao
    {
        public ModeloEmailNotaFiscalServicoEletronica(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para NFS-e") { }
        public ModeloEmailNotaFiscalServicoEletronica() : base() { }
    }
}
