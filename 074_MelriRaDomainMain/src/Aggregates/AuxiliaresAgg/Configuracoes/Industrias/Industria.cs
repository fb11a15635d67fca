/*
 * Groups the industry settings for stock and production, giving each one a default instance when
 * the object is constructed.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias
{
    public class Industria : GrupoConfiguracao
    {

		/// <summary>
		/// Setters are protected, so only this class or a subclass can replace a setting object
		/// once it is built.
		/// </summary>
		public virtual EstoqueFisicoPadraoEntrada EstoqueFisicoPadraoEntrada { get; protected set; }

		public virtual EstoqueFisicoPadraoSaida EstoqueFisicoPadraoSaida { get; protected set; }

		public virtual EstoqueFisicoPadraoProducao EstoqueFisicoPadraoProducao { get; protected set; }

		public virtual PermitirProducaoSemMateriaPrima PermitirProducaoSemMateriaPrima { get; protected set; }

		public virtual EstoqueFisicoPadraoComposicao EstoqueFisicoPadraoComposicao { get; protected set; }

		public Industria()
		{
            AssertionConcern.AssertArgumentNotNull(this, Domain.Main.Resources.Messages.exception_NaoPodeSerNulo);
			
			// Each property gets the parameterless constructor's default; for
			// PermitirProducaoSemMateriaPrima that default is true, as its own file shows.
			this.EstoqueFisicoPadraoEntrada = new EstoqueFisicoPadraoEntrada();
			this.EstoqueFisicoPadraoSaida = new EstoqueFisicoPadraoSaida();
			this.EstoqueFisicoPadraoProducao = new EstoqueFisicoPadraoProducao();
			this.PermitirProducaoSemMateriaPrima = new PermitirProducaoSemMateriaPrima();
			this.EstoqueFisicoPadraoComposicao = new EstoqueFisicoPadraoComposicao();

		}

    }
}
