/*
 * Collects customer and vehicle data for a fuel station receipt block. The Com methods change this
 * instance and return it, and lines are produced only when Build creates a new instance from the
 * collected fields. The chaining instance itself never holds lines. Each item prints only when
 * present: strings that are not blank, and numbers above zero. The output order is fixed
 * regardless of the order in which the Com methods are called.
 */
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    public class ObservacaoPostoMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        private string _razaoSocial;
        private string _inscricaoEstadual;
        private string _cnpj;
        private string _placa;
        private decimal _quilometragem;
        private decimal _horimetro;
        private string _unidadeConsumidora;
        private string _cpf;
        private string _observacao;

        protected ObservacaoPostoMensagemPromocional()
        {
        }

        /// <summary>
        /// The parameter order places cpf before placa and unidadeConsumidora before horimetro,
        /// which differs from the field order. Build passes arguments positionally in this order,
        /// so the two must change together. This constructor writes lines only and does not copy
        /// the values into fields. A built instance reused as a builder therefore starts from empty
        /// values.
        /// </summary>
        protected ObservacaoPostoMensagemPromocional(string razaoSocial, string inscricaoEstadual, string cnpj,
            string cpf, string placa, decimal quilometragem, string unidadeConsumidora, decimal horimetro,
            string observacao)
        {
            if (!string.IsNullOrWhiteSpace(razaoSocial))
                AdicionarLinha($"Razão Social: {razaoSocial}");

            if (!string.IsNullOrWhiteSpace(inscricaoEstadual))
                AdicionarLinha($"Inscrição Estadual: {inscricaoEstadual}");

            if (!string.IsNullOrWhiteSpace(cnpj))
                AdicionarLinha($"CNPJ: {cnpj}");

            if (!string.IsNullOrWhiteSpace(cpf))
                AdicionarLinha($"CPF: {cpf}");

            if (!string.IsNullOrWhiteSpace(placa))
                AdicionarLinha($"Placa: {placa}");

            // Zero or negative mileage is omitted. A positive value prints with the decimal's own
            // formatting under the current culture, with no fixed count of decimals.
            if (quilometragem > 0)
                AdicionarLinha($"Quilometragem: {quilometragem}");

            if (!string.IsNullOrWhiteSpace(unidadeConsumidora))
                AdicionarLinha($"Unidade Consumidora: {unidadeConsumidora}");

            // The n2 format gives two decimals with the culture's group separator, so 1234.5
            // prints "1,234.50" under an en-US culture.
            if (horimetro > 0)
                AdicionarLinha($"Horímetro: {horimetro:n2}");

            if (!string.IsNullOrWhiteSpace(observacao))
                AdicionarLinha($"Observação: {observacao}");
        }

        public static ObservacaoPostoMensagemPromocional Criar()
        {
            return new ObservacaoPostoMensagemPromocional();
        }

        public ObservacaoPostoMensagemPromocional ComRazaoSocial(string razaoSocial)
        {
            _razaoSocial = razaoSocial;
            return this;
        }

        public ObservacaoPostoMensagemPromocional ComInscricaoEstadual(string inscricaoEstadual)
        {
            _inscricaoEstadual = inscricaoEstadual;
            return this;
        }

        public ObservacaoPostoMensagemPromocional ComCnpj(string cnpj)
        {
            _cnpj = cnpj;
            return this;
        }

        public ObservacaoPostoMensagemPromocional ComCpf(string cpf)
        {
            _cpf = cpf;
            return this;
        }

        public ObservacaoPostoMensagemPromocional ComPlaca(string placa)
        {
            _placa = placa;
            return this;
        }

        public ObservacaoPostoMensagemPromocional ComQuilometragem(decimal quilometragem)
        {
            _quilometragem = quilometragem;
            return this;
        }

        public ObservacaoPostoMensagemPromocional ComUnidadeConsumidora(string unidadeConsumidora)
        {
            _unidadeConsumidora = unidadeConsumidora;
            return this;
        }

        public ObservacaoPostoMensagemPromocional ComHorimetro(decimal horimetro)
        {
            _horimetro = horimetro;
            return this;
        }

        public ObservacaoPostoMensagemPromocional ComObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        /// <summary>
        /// Returns a fresh instance and leaves this builder's fields as they were, so the builder
        /// can be adjusted and built again.
        /// </summary>
        public ObservacaoPostoMensagemPromocional Build()
        {
            return new ObservacaoPostoMensagemPromocional(_razaoSocial, _inscricaoEstadual, _cnpj, _cpf, _placa,
                _quilometragem, _unidadeConsumidora, _horimetro, _observacao);
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 3;
    }
}
