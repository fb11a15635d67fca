/*
 * Holds one product's row of a year-long inventory report: its internal code and description, and
 * one InventarioMes per calendar month, in twelve properties from January to December.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DemonstrativosResultado
{
    /// <summary>
    /// One row of the annual inventory: a product and its inventory in each month of the year.
    /// </summary>
    public class InventarioAnualItem
    {
        public virtual string CodigoInterno { get; set; }
        public virtual string Descricao { get; set; }
        /// <summary>
        /// Each month is a separate reference with no link to the others or to the row's code; a
        /// month the caller never sets stays null, so readers must expect gaps.
        /// </summary>
        public virtual InventarioMes InventarioJaneiro { get; set; }
        public virtual InventarioMes InventarioFevereiro { get; set; }
        public virtual InventarioMes InventarioMarco { get; set; }
        public virtual InventarioMes InventarioAbril { get; set; }
        public virtual InventarioMes InventarioMaio { get; set; }
        public virtual InventarioMes InventarioJunho { get; set; }
        public virtual InventarioMes InventarioJulho { get; set; }
        public virtual InventarioMes InventarioAgosto { get; set; }
        public virtual InventarioMes InventarioSetembro { get; set; }
        public virtual InventarioMes InventarioOutubro { get; set; }
        public virtual InventarioMes InventarioNovembro { get; set; }
        public virtual InventarioMes InventarioDezembro { get; set; }
    }
}
