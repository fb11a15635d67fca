/*
 * Records a selected template as a reference plus its description through Tipos.Selecao, adding a
 * fixed label; the empty constructor supplies none.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloEmailCartaCorrecao : Tipos.Selecao
    {
        public ModeloEmailCartaCorrecao(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para Carta de correção") { }
        public ModeloEmailCartaCorrecao() : base() { }
    }
}
