/*
 * Records a chosen template through Tipos.Selecao as a reference and description with a fixed
 * label; the empty constructor gives none.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloEmailCupomFiscalEletronico : Tipos.Selecao
    {
        public ModeloEmailCupomFiscalEletronico(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para CF-e") { }
        public ModeloEmailCupomFiscalEletronico() : base() { }
    }
}
