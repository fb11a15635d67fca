/*
 * Groups the raw-material lines needed for a production schedule under a description, over a
 * start-to-end time window, and renders that header as text. The dates default to
 * DateTime.MinValue, and the description and list reject null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Industrias.Programacoes
{
    public class ImpressoProgramacaoInsumosNecessariosDto
    {
        public DateTime DataHoraInicial { get; set; } = DateTime.MinValue;
        public DateTime DataHoraFinal { get; set; } = DateTime.MinValue;

        private string _descricao = string.Empty;
        public string Descricao
        {
            get => _descricao;
            set => _descricao = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        private IEnumerable<ImpressoProgramacaoEtapaProducaoMateriaPrimaDto> _materiasPrimas = Enumerable.Empty<ImpressoProgramacaoEtapaProducaoMateriaPrimaDto>();
        public IEnumerable<ImpressoProgramacaoEtapaProducaoMateriaPrimaDto> MateriasPrimas
        {
            get => _materiasPrimas;
            set => _materiasPrimas = value ?? throw new System.ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Produces three lines: the description, then the start and the end as day/month/year
        /// hour:minute. With all defaults it gives an empty first line followed by 01/01/0001 00:00
        /// twice.
        /// </summary>
        public string ToText => string.Format("{0}\n{1:dd/MM/yyyy HH:mm}\n{2:dd/MM/yyyy HH:mm}", Descricao, DataHoraInicial, DataHoraFinal) ;
    }
}
