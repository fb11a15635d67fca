/*
 * Records a fuel tank reference and a quantity. The constructor resolves the tank id through
 * InformacaoPropriedade.Tanques and copies its ObjectId, number and description. The quantity is
 * stored whether or not a tank was found.
 */
using TalriBex.Framework.Services.Dados;
using System.Linq;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens.Tanques
{
    public class TanqueCombustivel
    {
        #region Construtores + Métodos
        public TanqueCombustivel(int idTanque, decimal quantidade)
        {
            SetarTanque(idTanque);

            Quantidade = quantidade;
        }

        private void SetarTanque(int idTanque)
        {
            // With id 0 or no matching tank, TanqueReferencia and Descricao stay null and Numero
            // stays 0.
            if (idTanque == 0) { return; }

            // SingleOrDefault throws if several tanks are listed under the same id.
            var tanqueExistente = InformacaoPropriedade.Tanques[idTanque].SingleOrDefault();
            if (tanqueExistente == null) { return; }

            TanqueReferencia = tanqueExistente.ObjectId;
            Numero = tanqueExistente.Numero;
            Descricao = tanqueExistente.Descricao;
        }
        #endregion

        #region Propriedades
        public string TanqueReferencia { get; private set; }
        public int Numero { get; private set; }
        public string Descricao { get; private set; }
        public decimal Quantidade { get; private set; }
        #endregion
    }
}
