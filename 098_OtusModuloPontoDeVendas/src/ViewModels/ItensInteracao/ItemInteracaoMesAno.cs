/*
 * Month and year interaction item backed by a DateTime. Limpar sets the value to today's date at
 * midnight.
 */
using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoMesAno : ItemInteracaoBase<ItemInteracaoMesAno, DateTime>
    {
        public ItemInteracaoMesAno()
        {
        }


        public ItemInteracaoMesAno(string descricao, DateTime valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor = DateTime.Today;
    }
}
