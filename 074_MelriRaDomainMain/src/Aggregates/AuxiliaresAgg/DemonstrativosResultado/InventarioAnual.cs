/*
 * Builds a per-product yearly inventory table from twelve monthly lists of inventory items. A
 * caller gets an instance from Criar, passes each month's list to the chainable Com methods, and
 * then calls Build, which fills Itens. Build indexes each monthly list by the product-company Id,
 * and the December list decides which rows exist. Each December item becomes one row, and each
 * month's price, quantity and total are looked up by that Id. All twelve lists must be set before
 * Build, because every one of them is enumerated there.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DemonstrativosResultado {
    public class InventarioAnual {
        /// <summary>
        /// These fields only keep the references passed in. A lazy sequence is not evaluated until
        /// Build runs, so it reflects its source at that moment.
        /// </summary>
        private IEnumerable<InventarioItem> itensInventarioJaneiro;
        private IEnumerable<InventarioItem> itensInventarioFevereiro;
        private IEnumerable<InventarioItem> itensInventarioMarco;
        private IEnumerable<InventarioItem> itensInventarioAbril;
        private IEnumerable<InventarioItem> itensInventarioMaio;
        private IEnumerable<InventarioItem> itensInventarioJunho;
        private IEnumerable<InventarioItem> itensInventarioJulho;
        private IEnumerable<InventarioItem> itensInventarioAgosto;
        private IEnumerable<InventarioItem> itensInventarioSetembro;
        private IEnumerable<InventarioItem> itensInventarioOutubro;
        private IEnumerable<InventarioItem> itensInventarioNovembro;
        private IEnumerable<InventarioItem> itensInventarioDezembro;

        /// <summary>
        /// The private constructor makes Criar the only way to get an instance.
        /// </summary>
        private InventarioAnual() { }

        /// <summary>
        /// Itens stays null until Build runs. Calling Build again recomputes the rows from whatever
        /// lists are currently set.
        /// </summary>
        public virtual IEnumerable<InventarioAnualItem> Itens { get; private set; }

        public static InventarioAnual Criar() {
            return new InventarioAnual();
        }

        /// <summary>
        /// Each Com method replaces one month's list and returns the same instance so calls can be
        /// chained. Their order does not matter, but all of them must come before Build.
        /// </summary>
        public virtual InventarioAnual ComItensInventarioJaneiro(IEnumerable<InventarioItem> itensInventarioJaneiro) {
            this.itensInventarioJaneiro = itensInventarioJaneiro;

            return this;
        }

        public virtual InventarioAnual ComItensInventarioFevereiro(IEnumerable<InventarioItem> itensInventarioFevereiro) {
            this.itensInventarioFevereiro = itensInventarioFevereiro;

            return this;
        }

        public virtual InventarioAnual ComItensInventarioMarco(IEnumerable<InventarioItem> itensInventarioMarco) {
            this.itensInventarioMarco = itensInventarioMarco;

            return this;
        }

        public virtual InventarioAnual ComItensInventarioAbril(IEnumerable<InventarioItem> itensInventarioAbril) {
            this.itensInventarioAbril = itensInventarioAbril;

            return this;
        }

        public virtual InventarioAnual ComItensInventarioMaio(IEnumerable<InventarioItem> itensInventarioMaio) {
            this.itensInventarioMaio = itensInventarioMaio;

            return this;
        }

        public virtual InventarioAnual ComItensInventarioJunho(IEnumerable<InventarioItem> itensInventarioJunho) {
            this.itensInventarioJunho = itensInventarioJunho;

            return this;
        }

        public virtual InventarioAnual ComItensInventarioJulho(IEnumerable<InventarioItem> itensInventarioJulho) {
            this.itensInventarioJulho = itensInventarioJulho;

            return this;
        }

        public virtual InventarioAnual ComItensInventarioAgosto(IEnumerable<InventarioItem> itensInventarioAgosto) {
            this.itensInventarioAgosto = itensInventarioAgosto;

            return this;
        }

        public virtual InventarioAnual ComItensInventarioSetembro(IEnumerable<InventarioItem> itensInventarioSetembro) {
            this.itensInventarioSetembro = itensInventarioSetembro;

            return this;
        }

        public virtual InventarioAnual ComItensInventarioOutubro(IEnumerable<InventarioItem> itensInventarioOutubro) {
            this.itensInventarioOutubro = itensInventarioOutubro;

            return this;
        }

        public virtual InventarioAnual ComItensInventarioNovembro(IEnumerable<InventarioItem> itensInventarioNovembro) {
            this.itensInventarioNovembro = itensInventarioNovembro;

            return this;
        }

        public virtual InventarioAnual ComItensInventarioDezembro(IEnumerable<InventarioItem> itensInventarioDezembro) {
            this.itensInventarioDezembro = itensInventarioDezembro;

            return this;
        }

        /// <summary>
        /// Build materializes the rows once, so later reads of Itens do not repeat the lookups.
        /// </summary>
        public virtual InventarioAnual Build() {
            Itens = ObterItens();

            return this;
        }

        /// <summary>
        /// One dictionary is built per month before the projection, so each row does a hash lookup
        /// per month instead of scanning that month's list.
        /// </summary>
        private IEnumerable<InventarioAnualItem> ObterItens() {
            var janeiro = CriarDictionaryInventarioMes(itensInventarioJaneiro);
            var fevereiro = CriarDictionaryInventarioMes(itensInventarioFevereiro);
            var marco = CriarDictionaryInventarioMes(itensInventarioMarco);
            var abril = CriarDictionaryInventarioMes(itensInventarioAbril);
            var maio = CriarDictionaryInventarioMes(itensInventarioMaio);
            var junho = CriarDictionaryInventarioMes(itensInventarioJunho);
            var julho = CriarDictionaryInventarioMes(itensInventarioJulho);
            var agosto = CriarDictionaryInventarioMes(itensInventarioAgosto);
            var setembro = CriarDictionaryInventarioMes(itensInventarioSetembro);
            var outubro = CriarDictionaryInventarioMes(itensInventarioOutubro);
            var novembro = CriarDictionaryInventarioMes(itensInventarioNovembro);
            var dezembro = CriarDictionaryInventarioMes(itensInventarioDezembro);

            // Rows come only from December, in December's order. A product found in earlier months
            // but missing in December gets no row. A product listed twice in December yields two
            // rows, and both read the same first-kept entries from the dictionaries.
            return itensInventarioDezembro.Select(inventarioItem => new InventarioAnualItem {
                CodigoInterno = inventarioItem.CodigoInterno,
                Descricao = inventarioItem.Descricao,
                InventarioJaneiro = ObterInventarioMes("Janeiro", janeiro, inventarioItem),
                InventarioFevereiro = ObterInventarioMes("Fevereiro", fevereiro, inventarioItem),
                InventarioMarco = ObterInventarioMes("Março", marco, inventarioItem),
                InventarioAbril = ObterInventarioMes("Abril", abril, inventarioItem),
                InventarioMaio = ObterInventarioMes("Maio", maio, inventarioItem),
                InventarioJunho = ObterInventarioMes("Junho", junho, inventarioItem),
                InventarioJulho = ObterInventarioMes("Julho", julho, inventarioItem),
                InventarioAgosto = ObterInventarioMes("Agosto", agosto, inventarioItem),
                InventarioSetembro = ObterInventarioMes("Setembro", setembro, inventarioItem),
                InventarioOutubro = ObterInventarioMes("Outubro", outubro, inventarioItem),
                InventarioNovembro = ObterInventarioMes("Novembro", novembro, inventarioItem),
                InventarioDezembro = ObterInventarioMes("Dezembro", dezembro, inventarioItem)
            }).ToList();
        }

        /// <summary>
        /// The list is enumerated here, so a month left unset (null) throws when Build runs.
        /// </summary>
        private static Dictionary<ObjectId, InventarioItem> CriarDictionaryInventarioMes(IEnumerable<InventarioItem> itens) {
            var dic = new Dictionary<ObjectId, InventarioItem>();
            foreach (var inventarioItem in itens) {
                // Only the first item per product Id is kept and later duplicates are skipped. For
                // example, entries for one product with quantities 5 then 3 map that Id to the
                // quantity-5 item.
                if (!dic.ContainsKey(inventarioItem.ProdutoEmpresa.Id)) {
                    dic.Add(inventarioItem.ProdutoEmpresa.Id, inventarioItem);
                }
            }
            return dic;
        }

        /// <summary>
        /// When the month has no entry for the reference item's Id, TryGetValue leaves
        /// inventarioItem at its default, null here. That null sends every field below to 0.
        /// </summary>
        private static InventarioMes ObterInventarioMes(string mes, IDictionary<ObjectId, InventarioItem> itens, InventarioItem itemReferencia) {
            InventarioItem inventarioItem;
            itens.TryGetValue(itemReferencia.ProdutoEmpresa.Id, out inventarioItem);
            // Every row gets all twelve month entries, each labelled with the display text passed
            // in. A product absent from a month shows Preco, Quantidade and Total as 0 rather than
            // being left out.
            return new InventarioMes {
                Mes = mes,
                Preco = inventarioItem != null ? inventarioItem.Preco : 0,
                Quantidade = inventarioItem != null ? inventarioItem.Quantidade : 0,
                Total = inventarioItem != null ? inventarioItem.Total : 0
            };
        }
    }
}
