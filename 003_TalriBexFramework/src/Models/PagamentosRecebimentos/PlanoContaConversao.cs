using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;

namespace TalriBex.Framework.Models.PagamentosRecebimentos
{
    /// <summary>
    /// A chart-of-accounts entry: its code, its parent's code, the accounting code and its kind,
    /// which comes by name (a TipoPlanoDeConta member).
    /// </summary>
    public class PlanoContaConversao
    {
        public void SetarPlanoConta(int id, string codigo, string codigoMae, bool ativo, string descricao, string codigoContabil,
            string tipoPlanoDeConta)
        {
            Id = id;
            Codigo = codigo;
            CodigoMae = codigoMae;
            Ativo = ativo;
            Descricao = descricao;
            CodigoContabil = codigoContabil;
            TipoPlanoDeConta = tipoPlanoDeConta.StringToEnum<TipoPlanoDeConta>();
        }

        public int Id { get; private set; }
        public string Codigo { get; private set; }
        public string CodigoMae { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        public string CodigoContabil { get; private set; }
        public TipoPlanoDeConta TipoPlanoDeConta { get; private set; }
    }
}
