using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.Balancetes
{
    [NullGuard(ValidationFlags.All)]
    public class BalancetesAnuaisPlanoContasDto
    {
        /// <summary>
        /// Each field gets its own new instance, so the two are distinct objects unless a setter
        /// assigns the same one to both.
        /// </summary>
        private BalanceteAnualDto _balanceteAnualVisivelDre = new BalanceteAnualDto();
        private BalanceteAnualDto _balanceteAnualTodos = new BalanceteAnualDto();
        public BalanceteAnualDto Todos
        {
            get => _balanceteAnualTodos;
            set => _balanceteAnualTodos = value;
        }

        public BalanceteAnualDto VisivelDre
        {
            get => _balanceteAnualVisivelDre;
            set => _balanceteAnualVisivelDre = value;
        }
    }
}
