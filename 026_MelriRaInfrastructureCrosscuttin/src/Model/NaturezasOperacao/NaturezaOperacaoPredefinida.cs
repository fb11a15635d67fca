namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// A nature of operation that comes with the system, by its fixed code; the natures a company
    /// registers take the codes after them.
    /// </summary>
    public abstract class NaturezaOperacaoPredefinida : INaturezaOperacao
    {
        protected NaturezaOperacaoPredefinida()
        {
        }

        protected NaturezaOperacaoPredefinida(long codigo, string descricao, TipoBaseNaturezaOperacao tipoBaseNaturezaOperacao)
        {
            Codigo = codigo;
            Descricao = descricao;
            TipoBaseNaturezaOperacao = tipoBaseNaturezaOperacao;
        }

        public long Codigo { get; protected set; }

        public string Descricao { get; protected set; }

        public TipoBaseNaturezaOperacao TipoBaseNaturezaOperacao { get; protected set; }

        public bool Ativo { get; protected set; } = true;
    }
}
