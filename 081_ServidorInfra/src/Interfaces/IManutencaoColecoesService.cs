/*
 * Declares collection maintenance by collection name: dropping a named index, renaming the
 * collection, and renaming one of its fields.
 */
namespace Servidor.Infra.Interfaces
{
    public interface IManutencaoColecoesService
    {
        void RemoverIndiceColecao(string colecao, string nomeIndice);
        void RenomearColecao(string colecao, string novoNome);
        void RenomearCampoColecao(string colecao, string campo, string novoCampo);
    }
}
