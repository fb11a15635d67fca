/*
 * Holds the data for a printable production schedule: its time window, identifier, description, an
 * order-interval text, and the sequences of production orders and interruptions to list. Each
 * string and collection property starts as an empty string or empty sequence and throws
 * ArgumentNullException when set to null, so code reading through these properties gets no null.
 * ToText joins the description and the two date-times into a three-line summary; the class
 * computes nothing else.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Industrias.Programacoes
{
    public class ImpressoProgramacaoDto
    {
        /// <summary>
        /// Both bounds default to DateTime.MinValue, so an unset window prints in ToText as
        /// 01/01/0001 00:00; nothing checks that DataHoraInicial comes before DataHoraFinal.
        /// </summary>
        public DateTime DataHoraInicial { get; set; } = DateTime.MinValue;
        public DateTime DataHoraFinal { get; set; } = DateTime.MinValue;

        private string _Id = string.Empty;
        public string Id
        {
            get
            {
                return _Id;
            }

            set
            {
                // Only null is rejected; an empty or whitespace string is accepted, and each
                // reference-type property in this class repeats the same guard.
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoDto::Id()' to null.");
                _Id = value;
            }
        }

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
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoDto::Descricao()' to null.");
                _Descricao = value;
            }
        }

        private string _IntervaloOrdensTexto = string.Empty;
        public string IntervaloOrdensTexto
        {
            get
            {
                return _IntervaloOrdensTexto;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoDto::IntervaloOrdensTexto()' to null.");
                _IntervaloOrdensTexto = value;
            }
        }

        /// <summary>
        /// The setter keeps whatever sequence it is given, so a deferred LINQ query assigned here
        /// runs again on every enumeration of Ordens.
        /// </summary>
        private IEnumerable<ImpressoProgramacaoOrdemProducaoDto> _Ordens = Enumerable.Empty<ImpressoProgramacaoOrdemProducaoDto>();
        public IEnumerable<ImpressoProgramacaoOrdemProducaoDto> Ordens
        {
            get
            {
                return _Ordens;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoOrdemProducaoDto> MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoDto::Ordens()' to null.");
                _Ordens = value;
            }
        }

        private IEnumerable<InterrupcaoDto> _Interrupcoes = Enumerable.Empty<InterrupcaoDto>();
        public IEnumerable<InterrupcaoDto> Interrupcoes
        {
            get
            {
                return _Interrupcoes;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Industrias.Programacoes.InterrupcaoDto> MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoDto::Interrupcoes()' to null.");
                _Interrupcoes = value;
            }
        }

        public string ToText
        {
            get
            {
                // Lines are split with a bare \n, not Environment.NewLine, and the slash in the
                // format is the current culture's date separator. With default times and Descricao
                // "Lote" the result is "Lote\n01/01/0001 00:00\n01/01/0001 00:00"; seconds are
                // dropped.
                return $"{Descricao}\n{DataHoraInicial:dd/MM/yyyy HH:mm}\n{DataHoraFinal:dd/MM/yyyy HH:mm}";
            }
        }
    }
}
