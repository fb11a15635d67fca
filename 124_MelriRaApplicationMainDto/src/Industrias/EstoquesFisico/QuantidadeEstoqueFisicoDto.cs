/*
 * Gives one physical stock's quantity for a product, with an Informacao text and the
 * HistoricoQuantidadeEstoqueFisicoDto entries behind it. Quantidade is a plain stored value, not
 * computed from Historicos, and starts at 0; the strings start empty and Historicos starts as an
 * empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Industrias.EstoquesFisico
{
    public class QuantidadeEstoqueFisicoDto
    {
        public string EstoqueFisico
        {
            get { return estoqueFisico; }
            set { estoqueFisico = value; }
        }
        private string estoqueFisico = String.Empty;

        public string Informacao
        {
            get { return informacao; }
            set { informacao = value; }
        }
        private string informacao = String.Empty;

        public decimal Quantidade { get; set; }

        public IEnumerable<HistoricoQuantidadeEstoqueFisicoDto> Historicos
        {
            get { return historicos; }
            set { historicos = value; }
        }
        private IEnumerable<HistoricoQuantidadeEstoqueFisicoDto> historicos = Enumerable.Empty<HistoricoQuantidadeEstoqueFisicoDto>();
    }
}
