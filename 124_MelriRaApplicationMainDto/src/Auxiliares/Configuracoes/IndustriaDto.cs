/*
 * Groups the industry stock settings: default physical stocks for entry, exit, production and
 * composition, plus whether production may proceed without raw material. Each property starts as
 * its own SelecaoDtoNull or BoleanoDtoNull instance and its setter throws ArgumentNullException on
 * null. Callers can therefore read any setting, and its nested values, without null checks,
 * whether or not it was ever assigned. A value that was never chosen is told apart by being the
 * Null variant, not by being null.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    using MelriRa.Infrastructure.Crosscutting.Extensions;

    public class IndustriaDto
    { 
        public SelecaoDto EstoqueFisicoPadraoEntrada
        {
            [return: NotNull]
            get
            {
                return _estoqueFisicoPadraoEntrada;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(EstoqueFisicoPadraoEntrada) + "' to null.");
                }

                _estoqueFisicoPadraoEntrada = value;
            }
        }

        public SelecaoDto EstoqueFisicoPadraoSaida
        {
            [return: NotNull]
            get
            {
                return _estoqueFisicoPadraoSaida;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(EstoqueFisicoPadraoSaida) + "' to null.");
                }

                _estoqueFisicoPadraoSaida = value;
            }
        }

        public SelecaoDto EstoqueFisicoPadraoProducao
        {
            [return: NotNull]
            get
            {
                return _estoqueFisicoPadraoProducao;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(EstoqueFisicoPadraoProducao) + "' to null.");
                }

                _estoqueFisicoPadraoProducao = value;
            }
        }

        /// <summary>
        /// This is the only setting held as a BoleanoDto instead of a SelecaoDto, so its default is
        /// a BoleanoDtoNull.
        /// </summary>
        public BoleanoDto PermitirProducaoSemMateriaPrima
        {
            [return: NotNull]
            get
            {
                return _permitirProducaoSemMateriaPrima;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(PermitirProducaoSemMateriaPrima) + "' to null.");
                }

                _permitirProducaoSemMateriaPrima = value;
            }
        }

        public SelecaoDto EstoqueFisicoPadraoComposicao
        {
            [return: NotNull]
            get
            {
                return _estoqueFisicoPadraoComposicao;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(EstoqueFisicoPadraoComposicao) + "' to null.");
                }

                _estoqueFisicoPadraoComposicao = value;
            }
        }

        /// <summary>
        /// Each field gets a separate Null instance, so no two settings share a default object.
        /// </summary>
        private SelecaoDto _estoqueFisicoPadraoEntrada = new SelecaoDtoNull();

        private SelecaoDto _estoqueFisicoPadraoSaida = new SelecaoDtoNull();

        private SelecaoDto _estoqueFisicoPadraoProducao = new SelecaoDtoNull();

        private BoleanoDto _permitirProducaoSemMateriaPrima = new BoleanoDtoNull();

        private SelecaoDto _estoqueFisicoPadraoComposicao = new SelecaoDtoNull();

        /// <summary>
        /// The body is empty because the field initializers, which run before it, already set every
        /// default.
        /// </summary>
        public IndustriaDto()
        {
        }
    }
}
