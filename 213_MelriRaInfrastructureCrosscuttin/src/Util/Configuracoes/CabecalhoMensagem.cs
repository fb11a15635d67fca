/*
 * Immutable header settings: a header name, a version and a state code, fixed at construction.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes
{
    public class CabecalhoMensagem
    {
        public CabecalhoMensagem(string nomeCabecalho, string versao, int codigoUf)
        {
            NomeCabecalho = nomeCabecalho;
            Versao = versao;
            CodigoUf = codigoUf;
        }

        public string NomeCabecalho { get; protected set; }
        public string Versao { get; protected set; }
        public int CodigoUf { get; protected set; }
    }
}
