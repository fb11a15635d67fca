/*
 * Fluent builder for Transacao: setters store the user name, PDV number, amount, self-service flag
 * and payment type, each returning the factory for chaining. Criar passes these values, along with
 * the Id that this class inherits from FactoryEntityBase<TransacaoFactory>, to the Transacao
 * constructor. No checks happen here, and any value not set keeps its default.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes
{
    using System.Runtime.CompilerServices;

    public class TransacaoFactory : FactoryEntityBase<TransacaoFactory>
    {
        private string nomeUsuario;
        /// <summary>
        /// If SetarNumeroPdv is not called, this stays 0.
        /// </summary>
        private int numeroPdv;
        /// <summary>
        /// If SetarValor is not called, this stays 0m. The factory places no limit on its sign or
        /// size.
        /// </summary>
        private decimal valor;
        private bool isFromAutoatendimento;
        private string tipoPagamento;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TransacaoFactory SetarNomeUsuario(string nomeUsuario)
        {
            this.nomeUsuario = nomeUsuario;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TransacaoFactory SetarNumeroPdv(int numeroPdv)
        {
            this.numeroPdv = numeroPdv;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TransacaoFactory SetarValor(decimal valor)
        {
            this.valor = valor;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TransacaoFactory SetarIsFromAutoatendimento(bool isFromAutoatendimento)
        {
            this.isFromAutoatendimento = isFromAutoatendimento;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TransacaoFactory SetarTipoPagamento(string tipoPagamento)
        {
            this.tipoPagamento = tipoPagamento;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Transacao Criar()
        {
            // The arguments follow the constructor's positional order, with the inherited Id last.
            // The stored values stay in place after the call, so calling Criar again reuses them.
            return new Transacao(this.nomeUsuario, this.numeroPdv, this.valor, this.isFromAutoatendimento, this.tipoPagamento, this.Id);
        }
    }
}
