/*
 * Builder-style holder of a kit and a bindable quantity: Criar gives an empty instance, ComKit
 * sets the kit on that same instance, and Build returns a new instance with the same kit.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class KitLocal : BindableBase
    {
        private KitLocal()
        {

        }

        private KitLocal(Kit kit)
        {
            Kit = kit;
        }

        public Kit Kit { get; protected set; }

        public int Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public override string ToString()
        {
            return $"Descrição: {Kit.Descricao}";
        }


        public static KitLocal Criar()
        {
            return new KitLocal();
        }

        public KitLocal ComKit(Kit kit)
        {
            Kit = kit;
            return this;
        }

        /// <summary>
        /// Quantidade is not copied, so the built instance starts at zero.
        /// </summary>
        public KitLocal Build()
        {
            return new KitLocal(Kit);
        }
    }
}
