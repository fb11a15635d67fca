/*
 * Collects values one at a time through chained setter calls, each storing its argument in a field
 * and returning the same instance. Criar then passes all nine stored values to the
 * DadosVeiculoMaquinaEquipamento constructor. Nothing is checked here, so nulls or any other input
 * pass through unchanged.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class DadosVeiculoMaquinaEquipamentoFactory
    {
        private string _razaoSocial;
        private string _inscricaoEstadual;
        private string _cnpj;
        private string _cpf;
        private string _placa;
        /// <summary>
        /// Stays 0 when SetarQuilometragem is never called, so the created object gets 0 rather
        /// than a missing value; _horimetro behaves the same way.
        /// </summary>
        private decimal _quilometragem;
        private string _unidadeConsumidora;
        private decimal _horimetro;
        private string _observacao;

        /// <summary>
        /// Returning this lets calls chain, e.g. new
        /// DadosVeiculoMaquinaEquipamentoFactory().SetarPlaca(p).SetarCpf(c).Criar().
        /// </summary>
        public virtual DadosVeiculoMaquinaEquipamentoFactory SetarRazaoSocial(string razaoSocial)
        {
            _razaoSocial = razaoSocial;
            return this;
        }

        public virtual DadosVeiculoMaquinaEquipamentoFactory SetarInscricaoEstadual(string inscricaoEstadual)
        {
            _inscricaoEstadual = inscricaoEstadual;
            return this;
        }

        public virtual DadosVeiculoMaquinaEquipamentoFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;
            return this;
        }
        public virtual DadosVeiculoMaquinaEquipamentoFactory SetarCpf(string cpf)
        {
            _cpf = cpf;
            return this;
        }
        public virtual DadosVeiculoMaquinaEquipamentoFactory SetarPlaca(string placa)
        {
            _placa = placa;
            return this;
        }

        public virtual DadosVeiculoMaquinaEquipamentoFactory SetarQuilometragem(decimal quilometragem)
        {
            _quilometragem = quilometragem;
            return this;
        }

        public virtual DadosVeiculoMaquinaEquipamentoFactory SetarUnidadeConsumidora(string unidadeConsumidora)
        {
            _unidadeConsumidora = unidadeConsumidora;
            return this;
        }

        public virtual DadosVeiculoMaquinaEquipamentoFactory SetarHorimetro(decimal horimetro)
        {
            _horimetro = horimetro;
            return this;
        }
        public virtual DadosVeiculoMaquinaEquipamentoFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        /// <summary>
        /// Fields are not reset afterwards, so a second Criar on the same instance repeats the
        /// earlier values unless setters overwrite them.
        /// </summary>
        public virtual DadosVeiculoMaquinaEquipamento Criar()
        {
            return new DadosVeiculoMaquinaEquipamento(_razaoSocial, _inscricaoEstadual, _cnpj, _cpf, _placa, _quilometragem, _unidadeConsumidora, _horimetro, _observacao);
        }
    }
}
