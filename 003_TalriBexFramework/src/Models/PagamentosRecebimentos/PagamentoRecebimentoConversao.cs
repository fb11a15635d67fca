using System;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Enums.Configuracoes;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using TalriBex.Framework.Models.PagamentosRecebimentos.Objects;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.PagamentosRecebimentos
{
    /// <summary>
    /// An installment to pay or receive as the source holds it. Its kind, species and situation
    /// come by name; the party, chart of accounts, cost centre and account by their source ids,
    /// looked up among those already converted.
    /// </summary>
    public class PagamentoRecebimentoConversao
    {
        public void SetarPagamentoRecebimento(int id, bool ativo, string descricao, string pagamentoRecebimento,
            DateTime dataHoraInclusao, DateTime dataHora, string documento, int ordem, DateTime dataVencimento, decimal valor,
            bool parcelaManual, int idColaborador, string especiePagamento, string nossoNumero, int idPlanoConta,
            int idCentroCusto, int idConta, int idPessoa, int idMovimentacao, bool emitente, TipoCalculoJuro tipoCalculoJuro,
            decimal percentualJuro, decimal percentualMulta, int diasCarencia)
        {
            Id = id;
            Ativo = ativo;
            Descricao = descricao;
            PagamentoRecebimento = pagamentoRecebimento.StringToEnum<TipoPagamentoRecebimento>();
            DataHoraInclusao = dataHoraInclusao;
            DataHora = dataHora;
            Documento = documento;
            Ordem = ordem;
            DataVencimento = dataVencimento;
            Valor = valor;
            ParcelaManual = parcelaManual;
            CodigoEspeciePagamento = ObterCodigoEspeciePagamento(especiePagamento);
            NossoNumero = nossoNumero;
            IdMovimentacao = idMovimentacao;
            NomeUsuario = InformacaoPadrao.UsuarioPadrao;
            Colaborador = new Pessoa(InformacaoPropriedade.Pessoas[idColaborador].SingleOrDefault());
            SetarPessoa(idPessoa, emitente);
            SetarPlanoConta(idPlanoConta);
            SetarCentroCusto(idCentroCusto);
            Conta = ObterConta(idConta);

            if (percentualJuro > 0)
                Juro = new Juro(tipoCalculoJuro, percentualJuro, diasCarencia);

            if (percentualMulta > 0)
                Multa = new Multa(percentualMulta, diasCarencia);
        }

        /// <summary>
        /// The installment's situation (a TipoSituacao name) and, when settled, how.
        /// </summary>
        public void SetarHistoricoPagamentoRecebimento(string situacao, DateTime dataQuitacao, decimal valor, decimal valorQuitado,
            string especiePagamento, int idPlanoConta, int idCentroCusto, int idConta)
        {
            Historico = new ParcelaHistorico(situacao.StringToEnum<TipoSituacao>(), dataQuitacao, valor, valorQuitado,
                ObterCodigoEspeciePagamento(especiePagamento), ObterConta(idConta));
        }

        /// <summary>
        /// The species' name, without accents or spaces, as a TipoEspeciePagamento member gives its
        /// code; any other name the default species'.
        /// </summary>
        private static int ObterCodigoEspeciePagamento(string especiePagamento)
        {
            var tipo = especiePagamento.RemoverAcentos().RemoverEspacosEmBranco().StringToEnum<TipoEspeciePagamento>();
            return tipo != default(TipoEspeciePagamento) ? (int) tipo : InformacaoPadrao.EspeciePagamentoPadrao?.Codigo ?? (int) TipoEspeciePagamento.Dinheiro;
        }

        /// <summary>
        /// The company when the source names it as the party; a party that was not converted is
        /// the final consumer.
        /// </summary>
        private void SetarPessoa(int idPessoa, bool emitente)
        {
            if (emitente)
            {
                Pessoa = new Pessoa(InformacaoPadrao.EmpresaSelecionada.Id.ToString());
                return;
            }

            var pessoa = InformacaoPropriedade.Pessoas[idPessoa].SingleOrDefault();
            Pessoa = pessoa != null ? new Pessoa(pessoa) : new Pessoa(InformacaoPadrao.PessoaConsumidor.Id.ToString());
        }

        private void SetarPlanoConta(int idPlanoConta)
        {
            var planoConta = InformacaoPropriedade.PlanosConta[idPlanoConta].SingleOrDefault();
            PlanoConta = planoConta != null ? new PlanoConta(planoConta) : (PlanoConta) new PlanoContaNull();
        }

        private void SetarCentroCusto(int idCentroCusto)
        {
            var centroCusto = InformacaoPropriedade.CentrosCusto[idCentroCusto].SingleOrDefault();
            CentroCusto = centroCusto != null ? new CentroCusto(centroCusto) : (CentroCusto) new CentroCustoNull();
        }

        private static Conta ObterConta(int idConta)
        {
            var conta = InformacaoPropriedade.Contas[idConta].SingleOrDefault();
            return conta != null ? new Conta(conta) : (Conta) new ContaNull();
        }

        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        public TipoPagamentoRecebimento PagamentoRecebimento { get; private set; }
        public DateTime DataHoraInclusao { get; private set; }
        public DateTime DataHora { get; private set; }
        public string Documento { get; private set; }
        public int Ordem { get; private set; }
        public DateTime DataVencimento { get; private set; }
        public decimal Valor { get; private set; }
        public bool ParcelaManual { get; private set; }
        public int CodigoEspeciePagamento { get; private set; }
        public string NossoNumero { get; private set; }
        public int IdMovimentacao { get; private set; }
        public string NomeUsuario { get; private set; }
        public Pessoa Colaborador { get; private set; } = new PessoaNull();
        public Pessoa Pessoa { get; private set; } = new PessoaNull();
        public PlanoConta PlanoConta { get; private set; } = new PlanoContaNull();
        public CentroCusto CentroCusto { get; private set; } = new CentroCustoNull();
        public Conta Conta { get; private set; } = new ContaNull();
        public Juro Juro { get; private set; } = new JuroNull();
        public Multa Multa { get; private set; } = new MultaNull();
        public ParcelaHistorico Historico { get; private set; } = new ParcelaHistoricoNull();
    }
}
