/*
 * Carries an industry production schedule between layers: its time window, an order-interval
 * value, a sequential flag, a description, a status object, history entries, schedule items,
 * interruptions, holidays and a work-day definition. It extends EntityBaseDto and is marked so
 * DataContractSerializer accepts ProgramacaoIndustriaDtoNull wherever this type is expected. Every
 * reference-type property starts with an empty sequence, an empty string or a new object and
 * throws ArgumentNullException when set to null, so reads through the properties do not yield
 * null. Most members are virtual; Feriados and JornadaTrabalho are not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Industrias.Feriados;
using MelriRa.Application.Main.Dto.Industrias.JornadasTrabalho;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Application.Main.Dto.Industrias.Programacoes
{
    /// <summary>
    /// Without this KnownType entry a DataContractSerializer would reject a
    /// ProgramacaoIndustriaDtoNull instance placed in a member declared as ProgramacaoIndustriaDto.
    /// </summary>
    [KnownType(typeof(ProgramacaoIndustriaDtoNull))]
    public class ProgramacaoIndustriaDto : EntityBaseDto
    {
        /// <summary>
        /// Both bounds default to DateTime.Now, each read separately at construction, so on a fresh
        /// instance they may differ by a few ticks.
        /// </summary>
        public virtual DateTime DataHoraInicial { get; set; } = DateTime.Now;
        public virtual DateTime DataHoraFinal { get; set; } = DateTime.Now;
        /// <summary>
        /// Typed as DateTime, not TimeSpan, and defaults to DateTime.MinValue; the class gives it
        /// no further meaning.
        /// </summary>
        public virtual DateTime IntervaloOrdens { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Defaults to true, so a schedule is sequential unless a caller sets false.
        /// </summary>
        public virtual bool Sequencial { get; set; } = true;
        private string _Descricao = string.Empty;
        public virtual string Descricao
        {
            get
            {
                return _Descricao;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ProgramacaoIndustriaDto::Descricao()' to null.");
                _Descricao = value;
            }
        }

        /// <summary>
        /// Each instance gets its own new SituacaoMovimentacaoDto, so instances do not share a
        /// default status object.
        /// </summary>
        private SituacaoMovimentacaoDto _Situacao = new SituacaoMovimentacaoDto();
        public virtual SituacaoMovimentacaoDto Situacao
        {
            get
            {
                return _Situacao;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto MelriRa.Application.Main.Dto.Industrias.Programacoes.ProgramacaoIndustriaDto::Situacao()' to null.");
                _Situacao = value;
            }
        }

        private IEnumerable<HistoricoIndustriaDto> _Historicos = Enumerable.Empty<HistoricoIndustriaDto>();
        public virtual IEnumerable<HistoricoIndustriaDto> Historicos
        {
            get
            {
                return _Historicos;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Industrias.OrdensProducao.HistoricoIndustriaDto> MelriRa.Application.Main.Dto.Industrias.Programacoes.ProgramacaoIndustriaDto::Historicos()' to null.");
                _Historicos = value;
            }
        }

        /// <summary>
        /// Items, interruptions and histories are kept as the assigned sequences, with no ordering
        /// or duplicate check on their contents.
        /// </summary>
        private IEnumerable<ItemProgramacaoIndustriaDto> _Itens = Enumerable.Empty<ItemProgramacaoIndustriaDto>();
        public virtual IEnumerable<ItemProgramacaoIndustriaDto> Itens
        {
            get
            {
                return _Itens;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Industrias.Programacoes.ItemProgramacaoIndustriaDto> MelriRa.Application.Main.Dto.Industrias.Programacoes.ProgramacaoIndustriaDto::Itens()' to null.");
                _Itens = value;
            }
        }

        private IEnumerable<InterrupcaoDto> _Interrupcoes = Enumerable.Empty<InterrupcaoDto>();
        public virtual IEnumerable<InterrupcaoDto> Interrupcoes
        {
            get
            {
                return _Interrupcoes;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Industrias.Programacoes.InterrupcaoDto> MelriRa.Application.Main.Dto.Industrias.Programacoes.ProgramacaoIndustriaDto::Interrupcoes()' to null.");
                _Interrupcoes = value;
            }
        }

        /// <summary>
        /// The empty FeriadoDtoNull sequence is accepted as IEnumerable&lt;FeriadoDto&gt; through
        /// IEnumerable&lt;T&gt; covariance, which requires FeriadoDtoNull to convert to FeriadoDto
        /// by reference; being empty, it yields no items of either type.
        /// </summary>
        private IEnumerable<FeriadoDto> _Feriados = Enumerable.Empty<FeriadoDtoNull>();
        /// <summary>
        /// Not virtual, unlike the members above, so a derived type cannot override it.
        /// </summary>
        public IEnumerable<FeriadoDto> Feriados
        {
            get
            {
                return _Feriados;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Industrias.Feriados.FeriadoDto> MelriRa.Application.Main.Dto.Industrias.Programacoes.ProgramacaoIndustriaDto::Feriados()' to null.");
                _Feriados = value;
            }
        }

        private JornadaTrabalhoDto _JornadaTrabalho = new JornadaTrabalhoDto();
        /// <summary>
        /// Like Feriados, not virtual; it starts as a new JornadaTrabalhoDto per instance rather
        /// than null.
        /// </summary>
        public JornadaTrabalhoDto JornadaTrabalho
        {
            get
            {
                return _JornadaTrabalho;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Industrias.JornadasTrabalho.JornadaTrabalhoDto MelriRa.Application.Main.Dto.Industrias.Programacoes.ProgramacaoIndustriaDto::JornadaTrabalho()' to null.");
                _JornadaTrabalho = value;
            }
        }
    }
}
