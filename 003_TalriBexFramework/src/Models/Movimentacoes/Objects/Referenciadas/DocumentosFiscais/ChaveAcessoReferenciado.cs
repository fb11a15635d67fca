namespace TalriBex.Framework.Models.Movimentacoes.Objects.Referenciadas.DocumentosFiscais
{
    /// <summary>
    /// An electronic document referred to by its access key.
    /// </summary>
    public class ChaveAcessoReferenciado : DocumentoFiscalReferenciado
    {
        public ChaveAcessoReferenciado(string chaveAcesso)
        {
            ChaveAcesso = chaveAcesso;
        }

        public string ChaveAcesso { get; }
    }
}
