/*
 * Text interaction item whose value is marked mandatory for validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoTextoRequired : ItemInteracaoBase<ItemInteracaoTextoRequired, string>
    {
        public ItemInteracaoTextoRequired()
        {
        }

        public ItemInteracaoTextoRequired(string descricao, string valor) : base(descricao, valor)
        {
        }

        /// <summary>
        /// The override exists only to attach this attribute; with AllowEmptyStrings false both
        /// null and empty fail, so an item cleared by Limpar stays invalid until filled.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Este campo é obrigatório.")]
        public override string Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public override void Limpar()
        {
            Valor = string.Empty;
        }
    }
}
