/*
 * Describes an item with identifying data, optional vehicle fields and a list of custom-field
 * values. GerarInformacaoCampoPersonalizado rebuilds that list from a dictionary of raw values
 * keyed by field name. Tipo classifies the item from which vehicle fields are filled.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Types;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Objeto
    {
        public string Descricao { get; set; }
        public string Codigo { get; set; }
        public string Placa_Serial { get; set; }
        public string Marca { get; set; }
        public string Modelo { get; set; }
        public string Renavam { get; set; }
        public int Ano_Fabricacao { get; set; }
        /// <summary>
        /// Always returns Gasolina, whatever the other fields hold.
        /// </summary>
        public TipoCombustivel TipoCombustivel { get { return TipoCombustivel.Gasolina; } }
        public IList<InformacaoCampoPersonalizado> InformacoesCamposPersonalizados { get; set; }

        public void GerarInformacaoCampoPersonalizado(IEnumerable<CampoPersonalizado> camposPersonalizados, IDictionary<string, object> informacoesCamposPersonalizados)
        {
            // The list is replaced on every call, so earlier entries are discarded. The property
            // is never null after this method runs, even when it returns early.
            InformacoesCamposPersonalizados = new List<InformacaoCampoPersonalizado>();

            if (informacoesCamposPersonalizados == null || !informacoesCamposPersonalizados.Any()) { return; }

            foreach (var campoPersonalizado in camposPersonalizados)
            {
                // Uses the dictionary indexer, so a field name missing from the dictionary throws
                // KeyNotFoundException. A stored null becomes null through ?. and is skipped
                // below. A null camposPersonalizados throws when the loop starts.
                var valor = informacoesCamposPersonalizados[campoPersonalizado.Campo]?.ToString();

                if (valor.IsNullOrEmpty()) { continue; }

                // Codigo.ToInt() supplies this item's code to each entry.
                var informacaoCampoPersonalizado = new InformacaoCampoPersonalizado(Codigo.ToInt(), valor, campoPersonalizado.Codigo, campoPersonalizado);
                InformacoesCamposPersonalizados.Add(informacaoCampoPersonalizado);
            }
        }

        public TipoObjeto Tipo
        {
            get
            {
                // Returns Outro only when Marca, Modelo and Renavam are all null or empty. If any
                // one of them is set, such as only Renavam, the result is Veiculo.
                if (!Marca.IsNotNullOrEmpty() &&
                    !Modelo.IsNotNullOrEmpty() &&
                    !Renavam.IsNotNullOrEmpty()) { return TipoObjeto.Outro; }

                return TipoObjeto.Veiculo;
            }
        }
    }
}
