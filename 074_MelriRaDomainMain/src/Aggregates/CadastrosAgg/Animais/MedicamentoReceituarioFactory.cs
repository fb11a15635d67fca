/*
 * Gathers one medication line of a prescription through chained setters and turns it into a
 * MedicamentoReceituario. Each setter stores its argument and returns the factory, so the calls
 * can come in any order and a repeated call overwrites the earlier value. Criar passes the current
 * five values by position, with null for any that was never set.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Doses;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Posologias;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposAdministracao;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
	public class MedicamentoReceituarioFactory : FactoryEntityBase<MedicamentoReceituarioFactory>
	{
        protected string medicamento;
		protected Dose dose;
		protected TipoAdministracao tipoAdministracao;
		protected Posologia posologia;
		protected string observacao;

		public virtual MedicamentoReceituarioFactory SetarMedicamento(string medicamento) 
		{
			this.medicamento = medicamento; 
			return this; 
		}

		public virtual MedicamentoReceituarioFactory SetarDose(Dose dose) 
		{
			this.dose = dose; 
			return this; 
		}

		public virtual MedicamentoReceituarioFactory SetarTipoAdministracao(TipoAdministracao tipoAdministracao) 
		{
			this.tipoAdministracao = tipoAdministracao; 
			return this; 
		}

		public virtual MedicamentoReceituarioFactory SetarPosologia(Posologia posologia) 
		{
			this.posologia = posologia; 
			return this; 
		}

		public virtual MedicamentoReceituarioFactory SetarObservacao(string observacao) 
		{
			this.observacao = observacao; 
			return this; 
		}

        public virtual MedicamentoReceituario Criar()
        {
            // Each call builds a new object, so one factory can yield several lines that share the
            // values set so far.
            return new MedicamentoReceituario(
                medicamento, 
                dose, 
                tipoAdministracao, 
                posologia, 
                observacao
            );
        }
	}
}
