/*
 * Keeps a selected template for the cancelled case as reference, description and fixed label via
 * Tipos.Selecao; the empty constructor passes nothing.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloEmailCupomFiscalEletronicoCancelado : Tipos.Selecao
    {
        public ModeloEmailCupomFiscalEletronicoCancelado(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para CF-e cancelado") { }
        public ModeloEmailCupomFiscalEletronicoCancelado() : base() { }
    }
}
