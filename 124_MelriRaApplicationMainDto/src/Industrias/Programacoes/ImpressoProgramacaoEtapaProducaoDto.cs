/*
 * Describes one production stage on a printed schedule: its start and end, a description, a
 * duration already rendered as text, and the raw materials it uses. String and collection
 * properties start empty and reject null on set with ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Industrias.Programacoes
{
    public class ImpressoProgramacaoEtapaProducaoDto
    {
        /// <summary>
        /// Both bounds default to DateTime.MinValue rather than the current time, unlike
        /// InterrupcaoDto.
        /// </summary>
        public DateTime DataHoraInicial { get; set; } = DateTime.MinValue;
        public DateTime DataHoraFinal { get; set; } = DateTime.MinValue;

        private string _Descricao = string.Empty;
        public string Descricao
        {
            get
            {
                return _Descricao;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoEtapaProducaoDto::Descricao()' to null.");
                _Descricao = value;
            }
        }

        /// <summary>
        /// Duracao is free text set by the caller; nothing here derives it from DataHoraInicial and
        /// DataHoraFinal or keeps the two in step.
        /// </summary>
        private string _Duracao = string.Empty;
        public string Duracao
        {
            get
            {
                return _Duracao;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoEtapaProducaoDto::Duracao()' to null.");
                _Duracao = value;
            }
        }

        /// <summary>
        /// Defaults to an empty sequence, so a stage with no raw materials enumerates to nothing
        /// rather than throwing; the setter stores the sequence it is given as is.
        /// </summary>
        private IEnumerable<ImpressoProgramacaoEtapaProducaoMateriaPrimaDto> _MateriasPrimas = Enumerable.Empty<ImpressoProgramacaoEtapaProducaoMateriaPrimaDto>();
        public IEnumerable<ImpressoProgramacaoEtapaProducaoMateriaPrimaDto> MateriasPrimas
        {
            get
            {
                return _MateriasPrimas;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoEtapaProducaoMateriaPrimaDto> MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoEtapaProducaoDto::MateriasPrimas()' to null.");
                _MateriasPrimas = value;
            }
        }
    }
}
