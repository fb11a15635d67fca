/*
 * Records a chosen template through Tipos.Selecao as a reference and its description, plus a fixed
 * label; the parameterless constructor passes no arguments.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloEmailConhecimentoTransporteEletronico : Tipos.Selecao
    {
        public ModeloEmailConhecimentoTransporteEletronico(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para CT-e") { }
        public ModeloEmailConhecimentoTransporteEletronico() : base() { }
    }
}
