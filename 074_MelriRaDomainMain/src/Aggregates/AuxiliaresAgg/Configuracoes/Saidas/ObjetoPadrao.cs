/*
 * Selection setting for the default object, built from a reference and its description; the
 * parameterless constructor sets nothing itself.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ObjetoPadrao : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao
    {
        public ObjetoPadrao(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia,"Objeto padrão")
        {
        }

        public ObjetoPadrao()
        {

        }
    }
}
