/*
 * Holds fuel-movement search filters: two CodigoDescricaoDto values and a date-time range. Unlike
 * the other Pesquisa DTOs here, the two object fields start null. Reading Bico or
 * StatusDoAbastecimento before assigning it throws InvalidOperationException, and assigning null
 * throws ArgumentNullException. Callers must therefore set both objects before anything reads
 * them.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto {
    #nullable enable
    public class PesquisaGestaoEmpresarialMovimentacaoAbastecimentoDto : InformacaoBaseDto {
        /// <summary>
        /// Has no initial value, so the getter below throws until Bico has been assigned a non-null
        /// object.
        /// </summary>
        private CodigoDescricaoDto _bico;
        public CodigoDescricaoDto Bico { 
            get { 
                return _bico ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaGestaoEmpresarialMovimentacaoAbastecimentoDto::Bico()' is null."); 
            }
            set {
                // The cast to object keeps this a reference check, so an overloaded == on
                // CodigoDescricaoDto cannot let null through.
                if ((object) value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaGestaoEmpresarialMovimentacaoAbastecimentoDto::Bico()' to null.");
                }
                _bico = value;
            }
        }
        /// <summary>
        /// Also starts null, so StatusDoAbastecimento must be assigned before its first read.
        /// </summary>
        private CodigoDescricaoDto _statusDoAbastecimento;
        public CodigoDescricaoDto StatusDoAbastecimento { 
            get { 
                return _statusDoAbastecimento ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaGestaoEmpresarialMovimentacaoAbastecimentoDto::StatusDoAbastecimento()' is null."); 
            }
            set {
                if ((object) value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaGestaoEmpresarialMovimentacaoAbastecimentoDto::StatusDoAbastecimento()' to null.");
                }
                _statusDoAbastecimento = value;
            }
        }
        /// <summary>
        /// The range bounds are unchecked auto-properties and default to DateTime.MinValue.
        /// </summary>
        public DateTime DataHoraInicial { get; set; }
        public DateTime DataHoraFinal { get; set; }
    }
}
