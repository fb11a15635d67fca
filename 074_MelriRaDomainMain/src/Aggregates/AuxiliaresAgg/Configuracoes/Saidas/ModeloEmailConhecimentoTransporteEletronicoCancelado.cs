/*
 * Keeps a selected template for the cancelled case through Tipos.Selecao, passing reference,
 * description and a fixed label; the empty constructor passes nothing.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloEmailConhecimentoTransporteEletronicoCancelado : Tipos.Selecao
    {
        public ModeloEmailConhecimentoTransporteEletronicoCancelado(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para CT-e cancelado") { }
        public ModeloEmailConhecimentoTransporteEletronicoCancelado() : base() { }
    }
}
