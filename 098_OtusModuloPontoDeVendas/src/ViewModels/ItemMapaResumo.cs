/*
 * Holds one summary row of a date, an int Crz and a gross sales amount for binding. After Criar
 * returns an empty row, each Com method copies the other two values into a new instance and leaves
 * the one it is called on unchanged, so chained calls such as Criar().ComData(d).ComCrz(5) must
 * use the returned object.
 */
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.PlanoatosAgg.Planoatos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ItemMapaResumo : BindableBase
    {
        private ItemMapaResumo() { }

        private ItemMapaResumo(DateTime data, int crz, decimal vendaBruta)
        {
            Data = data;
            Crz = crz;
            VendaBruta = vendaBruta;
        }

        public DateTime Data { get; protected set; }

        public int Crz { get; protected set; }

        public decimal VendaBruta { get; protected set; }
               
        /// <summary>
        /// Cria uma instância
        /// </summary>
        /// <returns></returns>
        public static ItemMapaResumo Criar()
        {
            return new ItemMapaResumo();
        }

        /// <summary>
        /// Informa a data
        /// </summary>
        /// <param name="data"></param>
        public ItemMapaResumo ComData(DateTime data)
        {
            // The setters are protected, so copying into a new instance is how a value changes.
            return new ItemMapaResumo(data, Crz, VendaBruta);
        }

        /// <summary>
        /// Informa o crz
        /// </summary>
        /// <param name="crz"></param>
        public ItemMapaResumo ComCrz(int crz)
        {
            return new ItemMapaResumo(Data, crz, VendaBruta);
        }

        /// <summary>
        /// Informa a venda
        /// </summary>
        /// <param name="vendaBruta"></param>
        public ItemMapaResumo ComVendaBruta(decimal vendaBruta)
        {
            return new ItemMapaResumo(Data, Crz, vendaBruta);
        }
    }
}
