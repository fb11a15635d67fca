/*
 * Holds one production stage as a flat row for a report. Its description, planned duration and
 * start and end times are all text, alongside the raw materials and collaborators of that stage.
 * Every property starts as an empty string or an empty sequence, and each setter throws
 * ArgumentNullException on null, so report code can bind any field without null checks.
 */
using NullGuard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao
{
    /// <summary>
    /// Unlike OrdemProducaoDto, these members are not virtual and there is no null-object subclass.
    /// A newly constructed instance already reads as blank.
    /// </summary>
    [NullGuard(ValidationFlags.AllPublic)]
    public class OrdemProducaoEtapaRelatorioDto
    {
        private String descricao = String.Empty;
        public String Descricao
        {
            get { return this.descricao; }
            set
            {
                // Null is rejected, so assign String.Empty to leave a description blank.
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoEtapaRelatorioDto::Descricao()' to null.");
                this.descricao = value;
            }
        }
        /// <summary>
        /// The duration is kept as a preformatted string, so whoever fills the row chooses its
        /// format. Nothing here parses or validates it.
        /// </summary>
        private String duracaoPrevista = String.Empty;
        public String DuracaoPrevista
        {
            get { return this.duracaoPrevista; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoEtapaRelatorioDto::DuracaoPrevista()' to null.");
                this.duracaoPrevista = value;
            }
        }
        /// <summary>
        /// The start and end times are also plain text, not DateTime values. Each defaults to an
        /// empty string when no value is assigned, and no ordering between the two is checked.
        /// </summary>
        private String dataHoraInicio = String.Empty;
        public String DataHoraInicio
        {
            get { return this.dataHoraInicio; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoEtapaRelatorioDto::DataHoraInicio()' to null.");
                this.dataHoraInicio = value;
            }
        }
        private String dataHoraFim = String.Empty;
        public String DataHoraFim
        {
            get { return this.dataHoraFim; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoEtapaRelatorioDto::DataHoraFim()' to null.");
                this.dataHoraFim = value;
            }
        }
        /// <summary>
        /// Each item holds a material's description with its planned and used quantities. The
        /// setter stores the sequence reference as given, without copying it.
        /// </summary>
        private IEnumerable<OrdemProducaoMateriaPrimaRelatorioDto> materiasPrimas = Enumerable.Empty<OrdemProducaoMateriaPrimaRelatorioDto>();
        public IEnumerable<OrdemProducaoMateriaPrimaRelatorioDto> MateriasPrimas
        {
            get { return this.materiasPrimas; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoMateriaPrimaRelatorioDto> MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoEtapaRelatorioDto::MateriasPrimas()' to null.");
                this.materiasPrimas = value;
            }
        }
        /// <summary>
        /// Reuses ColaboradorEtapaOrdemProducaoDto instead of a report-specific type. The default
        /// is an empty sequence, so a stage with no collaborators enumerates nothing.
        /// </summary>
        private IEnumerable<ColaboradorEtapaOrdemProducaoDto> colaboradores = Enumerable.Empty<ColaboradorEtapaOrdemProducaoDto>();
        public IEnumerable<ColaboradorEtapaOrdemProducaoDto> Colaboradores
        {
            get { return this.colaboradores; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Industrias.OrdensProducao.ColaboradorEtapaOrdemProducaoDto> MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoEtapaRelatorioDto::Colaboradores()' to null.");
                this.colaboradores = value;
            }
        }
    }
}
