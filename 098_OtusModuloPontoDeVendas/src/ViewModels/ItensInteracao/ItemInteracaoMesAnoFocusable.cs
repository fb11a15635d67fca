/*
 * Focusable month and year interaction item backed by a DateTime. Clearing resets the value to
 * DateTime.Today.
 */
using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoMesAnoFocusable : ItemInteracaoBase<ItemInteracaoMesAnoFocusable, DateTime>
    {
        public ItemInteracaoMesAnoFocusable()
        {
        }


        public ItemInteracaoMesAnoFocusable(string descricao, DateTime valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor = DateTime.Today;
    }
}
