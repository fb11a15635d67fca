/*
 * Defines data carriers for a scheduled appointment and its recurrence history entries, plus a
 * null-object history subtype. AgendamentoDto is mostly settable strings that default to empty. A
 * few of its read-only properties are computed from the series counters, the animal name and the
 * start date.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Agendamentos
{
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Null object for a history entry: each getter ignores the base's stored value, so the strings
    /// read as empty and DataHora reads as the current clock time.
    /// </summary>
    public class HistoricoRecorrenciaDtoNull : HistoricoRecorrenciaDto
    {
        public override string Descricao { get => string.Empty; }

        public override string NomeUsuario { get => string.Empty; }

        /// <summary>
        /// This is evaluated on every read, so two reads can return different times.
        /// </summary>
        public override DateTime DataHora { get => DateTime.Now; }

    }

    /// <summary>
    /// Lets DataContractSerializer accept the Null subtype wherever this base type is declared.
    /// </summary>
    [KnownType(typeof(HistoricoRecorrenciaDtoNull))]
    public class HistoricoRecorrenciaDto
    {

        public virtual string Descricao { get; set; } = string.Empty;

        public virtual string NomeUsuario { get; set; } = string.Empty;

        public virtual DateTime DataHora { get; set; } = DateTime.Now;
    }

    public class AgendamentoDto : EntityBaseDto
    {
        public AgendamentoDto()
        {
        }

        public string EmpresaReferencia { get; set; } = string.Empty;

        public string UsuarioReferencia { get; set; } = string.Empty;

        public string UsuarioNome { get; set; } = string.Empty;

        /// <summary>
        /// Both defaults are taken when the object is built: the start is one hour ahead and the
        /// end 90 minutes ahead, giving a 30-minute window.
        /// </summary>
        public DateTime DataHoraInicial { get; set; } = DateTime.Now.AddMinutes(60);

        public DateTime DataHoraFinal { get; set; } = DateTime.Now.AddMinutes(90);

        public string PessoaReferencia { get; set; } = string.Empty;

        public string PessoaNome { get; set; } = string.Empty;

        public string AnimalReferencia { get; set; } = string.Empty;

        public string AnimalNome { get; set; } = string.Empty;

        public string Telefone { get; set; } = string.Empty;

        public string PosVendaMovimentacaoReferencia { get; set; } = string.Empty;

        public string Assunto { get; set; } = string.Empty;

        public string Observacao { get; set; } = string.Empty;

        public int Label { get; set; }

        public int Status { get; set; }

        public bool Notificar { get; set; } = true;

        public int MinutosParaNotificar { get; set; } = 10;

        public bool Cancelado { get; set; }

        public string DescricaoStatus { get; set; } = string.Empty;

        public string DescricaoMotivo { get; set; } = string.Empty;

        public string MovimentacaoReferencia { get; set; } = string.Empty;

        public DateTime DataHoraNotificar { get; set; }

        public long DavOsGerado { get; set; }

        public string VendedorNome { get; set; } = string.Empty;

        /// <summary>
        /// Starts as an empty sequence of the Null subtype, which converts through IEnumerable
        /// covariance, so it is not null unless a caller assigns null.
        /// </summary>
        public IEnumerable<HistoricoRecorrenciaDto> Recorrencias { get; set; } = Enumerable.Empty<HistoricoRecorrenciaDtoNull>();

        public string SerieReferencia { get; set; } = string.Empty;

        public int SeriePosicao { get; set; }

        public int SerieTotal { get; set; }

        public bool PossuiSerie => SerieTotal > 0;

        /// <summary>
        /// For example, SeriePosicao 2 with SerieTotal 5 gives "2 de 5". A total of zero or less
        /// makes PossuiSerie false and this text empty.
        /// </summary>
        public string PosicaoNaSerieToText => PossuiSerie ? $"{SeriePosicao} de {SerieTotal}" : string.Empty;

        public string AnimalNomeToText => !AnimalNome.IsNullOrEmpty() ? $"Animal: {AnimalNome}" : string.Empty;

        /// <summary>
        /// Compares calendar dates only: a start yesterday at 23:59 gets the first color string,
        /// any time today gets the second, and tomorrow onward gets the third.
        /// </summary>
        public string Cor =>
            DataHoraInicial.Date < DateTime.Now.Date ? "#DD170A" :
            DataHoraInicial.Date == DateTime.Now.Date ? "#0BA7E2" : "#030303";

    }

}
