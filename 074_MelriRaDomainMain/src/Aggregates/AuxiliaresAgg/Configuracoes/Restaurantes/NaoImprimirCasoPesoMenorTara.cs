using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração NaoImprimirCasoPesoMenorTara.
    /// </summary>
    public class NaoImprimirCasoPesoMenorTara : Boleano
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="NaoImprimirCasoPesoMenorTara"/>
        /// </summary>
        /// <param name="valor">O valor da configuração NaoImprimirCasoPesoMenorTara</param>
        public NaoImprimirCasoPesoMenorTara(bool valor)
            : base(valor, "Não imprimir se o peso retornado da balança for menor ou igual a tara configurada")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="NaoImprimirCasoPesoMenorTara"/>
        /// </summary>
        public NaoImprimirCasoPesoMenorTara()
            : this(false)
        {

        }
    }
}
