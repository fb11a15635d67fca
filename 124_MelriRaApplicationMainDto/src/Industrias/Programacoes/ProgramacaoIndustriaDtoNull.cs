/*
 * Null-object form of ProgramacaoIndustriaDto whose overridden getters return fixed empty values:
 * empty strings, DateTime.MinValue, empty sequences, false, and a fresh status object. Code that
 * reads these members on an instance standing for no schedule gets a defined value rather than
 * null and needs no special case. Only getters are overridden here; any member not listed keeps
 * the base class behaviour. The values match those of OrdemProducaoDesmontagemDtoNull, so both
 * null objects read the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Application.Main.Dto.Movimentacoes;
using NClone;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Industrias.Programacoes
{
   public class ProgramacaoIndustriaDtoNull : ProgramacaoIndustriaDto
    {
        

        public override string Id
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToText
        {
            get
            {
                return string.Empty;
            }
        }
       

        public override DateTime DataInclusao
        {
            get
            {
                return DateTime.MinValue;
            }
        }
        

        public override string Descricao
        {
            get
            {
                return string.Empty;
            }
        }

        public override SituacaoMovimentacaoDto Situacao
        {
            get
            {
                // A new status on each read, so two reads are different objects and edits to the
                // returned object do not persist.
                return new SituacaoMovimentacaoDto();
            }
        }

        public override IEnumerable<HistoricoIndustriaDto> Historicos
        {
            get
            {
                return Enumerable.Empty<HistoricoIndustriaDto>();
            }
        }
        
       
        public override IEnumerable<ItemProgramacaoIndustriaDto> Itens
        {
            get
            {
                return Enumerable.Empty<ItemProgramacaoIndustriaDto>();
            }
        }

        /// <summary>
        /// Start and end are both DateTime.MinValue, so a duration computed from them is zero.
        /// </summary>
        public override DateTime DataHoraInicial
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override DateTime DataHoraFinal
        {
            get
            {
                return DateTime.MinValue;
            }
        }


        /// <summary>
        /// Although it is named an interval, it is a DateTime, and its empty value here is
        /// DateTime.MinValue rather than a TimeSpan of zero.
        /// </summary>
        public override DateTime IntervaloOrdens
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Reports the schedule as not sequential.
        /// </summary>
        public override bool Sequencial
        {
            get
            {
                return false;
            }
        }
    }
}
