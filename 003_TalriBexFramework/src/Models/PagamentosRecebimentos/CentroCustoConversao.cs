/*
 * Holds a cost center's id, code, parent code, active flag and description. SetarCentroCusto
 * assigns each value through its own private setter with no validation or defaults, so null or
 * empty strings are stored exactly as given.
 */
namespace TalriBex.Framework.Models.PagamentosRecebimentos
{
    public class CentroCustoConversao
    {
        public void SetarCentroCusto(int id, string codigo, string codigoMae, bool ativo, string descricao)
        {
            SetarId(id);
            SetarCodigo(codigo);
            SetarCodigoMae(codigoMae);
            SetarAtivo(ativo);
            SetarDescricao(descricao);
        }

        private void SetarId(int id)
        {
            Id = id;
        }

        private void SetarCodigo(string codigo)
        {
            Codigo = codigo;
        }

        private void SetarCodigoMae(string codigoMae)
        {
            CodigoMae = codigoMae;
        }

        private void SetarAtivo(bool ativo)
        {
            Ativo = ativo;
        }

        private void SetarDescricao(string descricao)
        {
            Descricao = descricao;
        }

        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Codigo { get; private set; }
        /// <summary>
        /// Stored as passed in; nothing here checks that it matches the Codigo of an existing cost
        /// center.
        /// </summary>
        public string CodigoMae { get; private set; }
        public string Descricao { get; private set; }
    }
}
