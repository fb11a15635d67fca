/*
 * A fluent builder for ReceitaMedicamento. Each Setar method stores one value in a private field
 * and returns the same instance, so calls can be chained in any order. Criar passes all nine
 * fields to the ReceitaMedicamento constructor. Nothing is validated here, so a value that is
 * never set reaches the constructor as null for strings and references, or as 0 for decimals.
 * Criar does not clear the fields, so reusing one builder carries earlier values into the next
 * product.
 */
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs
{
    public class ReceitaMedicamentoFactory
    {
        /// <summary>
        /// Each field keeps its last value until it is overwritten, so calling a setter twice keeps
        /// only the second value.
        /// </summary>
        private UsoProlongado _usoProlongado;
        private ClasseTerapeutica _classeTerapeutica;

        private Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento.UnidadeMedidaMedicamento
            _unidadeMedidaMedicamento;

        private string _registroMinisterioSaude;
        private string _lote;
        private decimal _quantidade;
        private string _descricaoMedicamento;
        private string _produtoServicoReferencia;
        private decimal _quantidadeVendida;

        public virtual ReceitaMedicamentoFactory SetarUsoProlongado(UsoProlongado usoProlongado)
        {
            this._usoProlongado = usoProlongado;
            return this;
        }

        public virtual ReceitaMedicamentoFactory SetarClasseTerapeutica(ClasseTerapeutica classeTerapeutica)
        {
            this._classeTerapeutica = classeTerapeutica;
            return this;
        }

        public virtual ReceitaMedicamentoFactory SetarUnidadeMedidaMedicamento(
            Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento.UnidadeMedidaMedicamento
                unidadeMedidaMedicamento)
        {
            this._unidadeMedidaMedicamento = unidadeMedidaMedicamento;
            return this;
        }

        public virtual ReceitaMedicamentoFactory SetarRegistroMinisterioSaude(string registroMinisterioSaude)
        {
            this._registroMinisterioSaude = registroMinisterioSaude;
            return this;
        }

        public virtual ReceitaMedicamentoFactory SetarLote(string lote)
        {
            this._lote = lote;
            return this;
        }

        public virtual ReceitaMedicamentoFactory SetarQuantidade(decimal quantidade)
        {
            this._quantidade = quantidade;
            return this;
        }

        public virtual ReceitaMedicamentoFactory SetarDescricaoMedicamento(string descricaoMedicamento)
        {
            this._descricaoMedicamento = descricaoMedicamento;
            return this;
        }

        public virtual ReceitaMedicamentoFactory SetarProdutoServicoReferencia(string produtoServicoReferencia)
        {
            this._produtoServicoReferencia = produtoServicoReferencia;
            return this;
        }

        public virtual ReceitaMedicamentoFactory SetarQuantidadeVendida(decimal quantidadeVendida)
        {
            this._quantidadeVendida = quantidadeVendida;
            return this;
        }

        /// <summary>
        /// Each call builds a new ReceitaMedicamento from the current field values. Two calls with
        /// no setter in between give two separate objects with equal inputs.
        /// </summary>
        public virtual ReceitaMedicamento Criar()
        {
            // Arguments follow the constructor's order, not the field order: both quantities come
            // before the description and the product reference. Swapping two same-typed positions
            // here would silently mix up their values.
            return new ReceitaMedicamento(this._usoProlongado, this._classeTerapeutica, this._unidadeMedidaMedicamento,
                this._registroMinisterioSaude, this._lote, this._quantidade, this._quantidadeVendida,
                this._descricaoMedicamento, this._produtoServicoReferencia);
        }
    }
}
