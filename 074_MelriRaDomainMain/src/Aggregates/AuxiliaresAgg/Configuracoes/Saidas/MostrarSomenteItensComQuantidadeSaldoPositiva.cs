/*
 * Boolean setting that, when on, limits product search to items whose balance quantity is above
 * zero; the value constructor supplies the display label.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MostrarSomenteItensComQuantidadeSaldoPositiva : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano
    {
        public MostrarSomenteItensComQuantidadeSaldoPositiva(bool valor) : base(valor, "Exibir apenas produtos com quantidade saldo maior que zero na pesquisa")
        {
        }

        public MostrarSomenteItensComQuantidadeSaldoPositiva()
        {

        }
    }
}
