/*
 * Fluent builder for Senha. Each setter stores its value and returns the same factory, so calls
 * can be chained. Criar passes those values, with the base class Id, to the validating Senha
 * constructor.
 */
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Senhas
{
    public class SenhaFactory : FactoryEntityBase<SenhaFactory>
    {
        private string _nomeUsuario;
        private string _valor;
        private int _numeroPainel;

        public virtual SenhaFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        public virtual SenhaFactory SetarNumeroPainel(int numeroPainel)
        {
            _numeroPainel = numeroPainel;
            return this;
        }

        public virtual SenhaFactory SetarValor(string valor)
        {
            _valor = valor;
            return this;
        }

        public virtual Senha Criar()
        {
            // Fields that were never set stay null or 0 and meet the constructor checks.
            return new Senha(_nomeUsuario, _valor, _numeroPainel, Id);
        }
    }
}
