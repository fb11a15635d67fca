/*
 * Holds one cost line: an incidence reference, a description and a percentage that
 * CustoDto.TotalIncidencias adds up.
 */
using System;

namespace MelriRa.Application.Main.Dto.Industrias.Custos
{
    public class ItemCustoDto
    {
        private string _incidenciaCustoReferencia = string.Empty;
        public string IncidenciaCustoReferencia
        {
            get => _incidenciaCustoReferencia;
            // Both string setters throw on null, so the empty-string default is the least a reader
            // can get.
            set => _incidenciaCustoReferencia = value ?? throw new System.ArgumentNullException(nameof(value));
        }


        private string _descricao = string.Empty;
        public string Descricao
        {
            get => _descricao;
            set => _descricao = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        public decimal Percentual { get; set; }
    }
}
