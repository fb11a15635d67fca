/*
 * Fluent builder for RelacaoEspecieConta. It collects a company reference, a payment species code
 * and description, an account, a cost center, a chart-of-accounts entry and a person. Each setter
 * overwrites its field and returns the same instance, so the values can be set in any order. Criar
 * forwards them, together with the base factory's Ativo, Versao and Id, without checking anything
 * itself.
 */
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta
{
    public class RelacaoEspecieContaFactory : FactoryEntityBase<RelacaoEspecieContaFactory>
    {
        private ObjectId _empresaReferencia;
        private Conta _conta;
        /// <summary>
        /// Stays 0 if SetarCodigoEspeciePagamento is never called, because an int field cannot be
        /// null.
        /// </summary>
        private int _codigoEspeciePagamento;
        private string _descricaoEspeciePagamento;
        private CentroCusto _centroCusto;
        private PlanoConta _planoConta;
        /// <summary>
        /// Reference fields left unset reach the constructor as null.
        /// </summary>
        private Pessoa _pessoa;

        public virtual RelacaoEspecieContaFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;
            return this;
        }
        public virtual RelacaoEspecieContaFactory SetarCodigoEspeciePagamento(int codigoEspeciePagamento)
        {
            _codigoEspeciePagamento = codigoEspeciePagamento;
            return this;
        }
        public virtual RelacaoEspecieContaFactory SetarDescricaoEspeciePagamento(string descricaoEspeciePagamento)
        {
            _descricaoEspeciePagamento = descricaoEspeciePagamento;
            return this;
        }
        public virtual RelacaoEspecieContaFactory SetarConta(Conta conta)
        {
            _conta = conta;
            return this;
        }
        public virtual RelacaoEspecieContaFactory SetarCentroCusto(CentroCusto centroCusto)
        {
            _centroCusto = centroCusto;
            return this;
        }
        public virtual RelacaoEspecieContaFactory SetarPlanoConta(PlanoConta planoConta)
        {
            _planoConta = planoConta;
            return this;
        }
        public virtual RelacaoEspecieContaFactory SetarPessoa(Pessoa pessoa)
        {
            _pessoa = pessoa;
            return this;
        }

        public virtual RelacaoEspecieConta Criar()
        {
            // The arguments are positional and follow the constructor's parameter order.
            // _planoConta comes before _centroCusto, which is not the order the setters are
            // declared in.
            return new RelacaoEspecieConta(_empresaReferencia,
                _codigoEspeciePagamento,
                _descricaoEspeciePagamento,
                _conta,
                _planoConta,
                _centroCusto,
                _pessoa, Ativo, Versao, Id);
        }
    }
}
