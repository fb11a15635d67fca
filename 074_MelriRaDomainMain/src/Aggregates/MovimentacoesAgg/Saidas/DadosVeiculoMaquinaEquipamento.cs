/*
 * Carries the company, document, plate, odometer, utility unit, hour-meter and note data for a
 * vehicle, machine or equipment. It is a plain holder with no validation. Values are set only
 * through the full constructor, or by subclasses through the protected setters.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
	public partial class DadosVeiculoMaquinaEquipamento
	{
		public virtual string RazaoSocial { get; protected set; }
		public virtual string InscricaoEstadual { get; protected set; }
		public virtual string Cnpj { get; protected set; }
		public virtual string Cpf { get; protected set; }
		public virtual string Placa { get; protected set; }
		public virtual decimal Quilometragem { get; protected set; }
		public virtual string UnidadeConsumidora { get; protected set; }
		public virtual decimal Horimetro { get; protected set; }
		public virtual string Observacao { get; protected set; }

        /// <summary>
        /// Assigns every argument as given without checks, after the helper call, so these values
        /// take precedence.
        /// </summary>
        public DadosVeiculoMaquinaEquipamento(string razaoSocial, string inscricaoEstadual, string cnpj, string cpf, string placa, decimal quilometragem, string unidadeConsumidora, decimal horimetro, string observacao)
		{
			PopularPropriedadesParaNulo(this);
			RazaoSocial = razaoSocial;
			InscricaoEstadual = inscricaoEstadual;
			Cnpj = cnpj;
			Cpf = cpf;
			Placa = placa;
			Quilometragem = quilometragem;
			UnidadeConsumidora = unidadeConsumidora;
			Horimetro = horimetro;
			Observacao = observacao;
		}

        /// <summary>
        /// Leaves the properties at whatever the helper sets, with no values of its own.
        /// </summary>
        public DadosVeiculoMaquinaEquipamento()
        {
            PopularPropriedadesParaNulo(this);
        }
    }
}
