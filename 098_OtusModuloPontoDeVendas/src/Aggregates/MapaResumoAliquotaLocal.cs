/*
 * Describes one tax-rate row with a tax type, a percentage and an accumulated amount, built by
 * fluent chaining. Criar() starts with an empty instance. Each Com* call first sets its value on
 * the receiver and then returns a new copy of all three values, so the receiver is changed too. A
 * chain such as Criar().ComTributacao(t).ComPercentual(18).ComValorAcumulado(100) therefore yields
 * an instance with all three set.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class MapaResumoAliquotaLocal
    {
        private MapaResumoAliquotaLocal() { }
        private MapaResumoAliquotaLocal(Tributacao tributacao, decimal percentual, decimal valorAcumulado)
        {
            Tributacao = tributacao;
            Percentual = percentual;
            ValorAcumulado = valorAcumulado;
        }

        public Tributacao Tributacao { get; protected set; }
        /// <summary>
        /// Computed on every read from the current Tributacao value via the DescricaoAttribute
        /// lookup, so it changes whenever ComTributacao changes the tax type.
        /// </summary>
        public string DescricaoTributacao => HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(Tributacao);
        public decimal Percentual { get; protected set; }
        public decimal ValorAcumulado { get; protected set; }

        public static MapaResumoAliquotaLocal Criar() => new MapaResumoAliquotaLocal();

        public MapaResumoAliquotaLocal ComTributacao(Tributacao tributacao)
        {
            Tributacao = tributacao;

            return Build();
        }

        public MapaResumoAliquotaLocal ComPercentual(decimal percentual)
        {
            Percentual = percentual;

            return Build();
        }

        public MapaResumoAliquotaLocal ComValorAcumulado(decimal valorAcumulado)
        {
            ValorAcumulado = valorAcumulado;

            return Build();
        }

        /// <summary>
        /// Copies the current three values into a fresh instance through the private constructor;
        /// the Com* methods depend on this to return a new object after changing the receiver.
        /// </summary>
        private MapaResumoAliquotaLocal Build()
        {
            return new MapaResumoAliquotaLocal(
                Tributacao
                , Percentual
                , ValorAcumulado
                );
        }
    }
}
