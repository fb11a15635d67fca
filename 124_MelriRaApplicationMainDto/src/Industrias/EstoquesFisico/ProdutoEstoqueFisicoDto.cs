/*
 * Groups the physical-stock quantities of one product under its internal code, barcode and
 * description. Each QuantidadeEstoqueFisicoDto in the sequence holds one stock's quantity and its
 * history, forming a product, stock, history tree. The sequence starts empty, so an unfilled
 * instance enumerates to nothing instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Industrias.EstoquesFisico
{
    public class ProdutoEstoqueFisicoDto
    {
        public string CodigoInterno
        {
            get { return codigoInterno; }
            set { codigoInterno = value; }
        }
        private string codigoInterno = String.Empty;

        public string CodigoBarras
        {
            get { return codigoBarras; }
            set { codigoBarras = value; }
        }
        private string codigoBarras = String.Empty;

        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }
        private string descricao = String.Empty;

        public IEnumerable<QuantidadeEstoqueFisicoDto> QuantidadesEstoqueFisico
        {
            get { return quantidadesEstoqueFisico; }
            set { quantidadesEstoqueFisico = value; }
        }
        private IEnumerable<QuantidadeEstoqueFisicoDto> quantidadesEstoqueFisico = Enumerable.Empty<QuantidadeEstoqueFisicoDto>();
    }
}
