/*
 * Label sheet layout: page size, four margins, column count and single-label size, with its list
 * of CampoEtiqueta fields and an OrigemDeDados enum.
 */
using System.Collections.Generic;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Etiquetas
{
    public class Etiqueta
    {
        public int Id { get; set; }

        public string Descricao { get; set; }

        public OrigemDadosEtiquetas OrigemDeDados { get; set; }

        public decimal LarguraDaPagina { get; set; }

        public decimal AlturaDaPagina { get; set; }

        public decimal MargemEsquerda { get; set; }

        public decimal MargemDireita { get; set; }

        public decimal MargemSuperior { get; set; }

        public decimal MargemInferior { get; set; }

        /// <summary>
        /// NumeroDeColunas is stored only; nothing here checks that the columns of
        /// LarguraDaEtiqueta fit inside the page width minus margins.
        /// </summary>
        public int NumeroDeColunas { get; set; }

        public decimal AlturaDaEtiqueta { get; set; }

        public decimal LarguraDaEtiqueta { get; set; }

        public IList<CampoEtiqueta> CamposEtiqueta { get; set; }
    }
}
