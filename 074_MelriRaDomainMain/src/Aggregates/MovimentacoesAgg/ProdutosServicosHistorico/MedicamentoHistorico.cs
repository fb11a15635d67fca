/*
 * Keeps a historical snapshot of medicine-specific data on top of the product fields inherited
 * from ProdutoHistorico. Each property has a protected setter, so values can only be assigned from
 * within this class hierarchy. Valido depends only on the two reference objects; the string fields
 * and PrecoMaximoConsumidor play no part in it.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using ClassesTerapeuticas = MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas.ClasseTerapeutica;
using UsoProlongado = MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado.UsoProlongado;
using UnidadeMedidaMedicamento = MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento.UnidadeMedidaMedicamento;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico
{
    public class MedicamentoHistorico : ProdutoHistorico
    {
        /// <summary>
        /// ClassesTerapeuticas, UnidadeMedidaMedicamento and UsoProlongado here are the using
        /// aliases declared above for Crosscutting model types.
        /// </summary>
        private ClassesTerapeuticas classeTerapeutica;
        private UnidadeMedidaMedicamento unidadeMedidaMedicamento;
        private UsoProlongado usoProlongado;
        private string registroMinisterioSaude;
        private string motivoIsencaoAnvisa;
        private decimal precoMaximoConsumidor;

        public virtual ClassesTerapeuticas ClasseTerapeutica
        {
            get => classeTerapeutica;
            protected set => classeTerapeutica = value;
        }

        public virtual UnidadeMedidaMedicamento UnidadeMedidaMedicamento
        {
            get => unidadeMedidaMedicamento;
            protected set => unidadeMedidaMedicamento = value;
        }

        public virtual UsoProlongado UsoProlongado
        {
            get => usoProlongado;
            protected set => usoProlongado = value;
        }

        public virtual string RegistroMinisterioSaude
        {
            get => registroMinisterioSaude;
            protected set => registroMinisterioSaude = value;
        }

        public virtual string MotivoIsencaoAnvisa
        {
            get => motivoIsencaoAnvisa;
            protected set => motivoIsencaoAnvisa = value;
        }

        public virtual decimal PrecoMaximoConsumidor
        {
            get => precoMaximoConsumidor;
            protected set => precoMaximoConsumidor = value;
        }

        /// <summary>
        /// Reads the virtual properties rather than the fields, so a subclass override changes the
        /// result. An empty RegistroMinisterioSaude or a zero PrecoMaximoConsumidor still counts as
        /// valid.
        /// </summary>
        public virtual bool Valido => (ClasseTerapeutica.IsNotNull() && UnidadeMedidaMedicamento.IsNotNull());

        public MedicamentoHistorico()
        {
            // The implicit ProdutoHistorico constructor has already called both methods, so they
            // run a second time here.
            CalcularTipo();
            CalcularSituacao();
        }
    }
}
