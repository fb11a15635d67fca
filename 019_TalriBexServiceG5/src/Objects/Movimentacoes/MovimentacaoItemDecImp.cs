/*
 * Holds one import document attached to an item through MovimentacaoItemId: number, registration
 * and clearance dates and places, Cnpj, exporter code, transport and intermediation types, and its
 * addition rows.
 */
using System;
using System.Collections.Generic;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemDecImp
    {
        public int Id { get; set; }
        public string NumeroDocumentoImportacao { get; set; }
        public DateTime DataRegistro { get; set; }
        public string LocalDesembaraco { get; set; }
        public string UfDesembaraco { get; set; }
        public string UfTerceiro { get; set; }
        public string Cnpj { get; set; }
        public DateTime DataDesembaraco { get; set; }
        public string CodigoExportador { get; set; }
        public TipoTransporteImportacao TipoTransporteImportacao { get; set; }
        public TipoImportacaoIntermediacao TipoImportacaoIntermediacao { get; set; }
        /// <summary>
        /// Null until assigned; each addition row points back through MovimentacaoItemDecImpId.
        /// </summary>
        public IList<MovimentacaoItemDecImpAdicao> MovimentacaoItemDecImpAdicoes { get; set; }
        public int MovimentacaoItemId { get; set; }
    }
}
