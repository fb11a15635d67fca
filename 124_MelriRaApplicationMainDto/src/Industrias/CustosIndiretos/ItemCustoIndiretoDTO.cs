/*
 * Holds one indirect-cost line: an incidence reference, a description and a monetary Valor that
 * CustoIndiretoDto.TotalIncidencias sums.
 */
using System;

namespace MelriRa.Application.Main.Dto.Industrias.CustosIndiretos
{
    public class ItemCustoIndiretoDto
    {
        private string _incidenciaReferencia = string.Empty;
        public string IncidenciaReferencia
        {
            get => _incidenciaReferencia;
            // Null is rejected here, so a reader gets at least the empty-string default.
            set => _incidenciaReferencia = value ?? throw new System.ArgumentNullException(nameof(value));
        }


        private string _descricao = string.Empty;
        public string Descricao
        {
            get => _descricao;
            set => _descricao = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        public decimal Valor { get; set; }
    }
}
