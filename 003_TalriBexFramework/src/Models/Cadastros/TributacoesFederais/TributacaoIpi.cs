/*
 * A Model whose only addition is a constructor passing objectId to the Model base.
 */
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais
{
    public class TributacaoIpi : Model
    {
        public TributacaoIpi(string objectId) : base(objectId)
        {
        }
    }
}
