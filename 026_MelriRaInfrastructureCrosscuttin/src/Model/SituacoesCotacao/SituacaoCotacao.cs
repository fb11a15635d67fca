namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao
{
    /// <summary>
    /// A situation of a purchase quotation: its code, its text, the colour the lists show it in and
    /// the verb of the command that moves a quotation into it. Each situation is a class of its
    /// own; the interfaces it implements say what a quotation in it allows.
    /// </summary>
    public abstract class SituacaoCotacao
    {
        protected SituacaoCotacao(int codigo, string descricao, string cor, string descricaoComando)
        {
            Codigo = codigo;
            Descricao = descricao;
            Cor = cor;
            DescricaoComando = descricaoComando;
        }

        public int Codigo { get; }

        public string Descricao { get; }

        public string Cor { get; }

        public string DescricaoComando { get; }
    }
}
