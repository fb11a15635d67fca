using MelriRa.Infrastructure.Crosscutting.Attributes;
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG
{
    /// <summary>
    /// Movement of an asset. COD_IND_BEM should match record 0300. NUM_PARC is nullable and is left
    /// blank when no instalment applies.
    /// </summary>
    public interface IRegistroG125 : IRegistro
    {
        /// <summary>
        /// Código do bem ou componente do ativo imobilizado (campo 02 do registro 0300)
        /// </summary>
        [Ordem(2)]
        string COD_IND_BEM { get; set; }

        /// <summary>
        /// Data de movimentação do bem, componente ou serviço
        /// </summary>
        [Ordem(3)]
        DateTime DT_MOV { get; set; }

        /// <summary>
        /// Indicador do tipo de movimentação dos bens do ativo imobilizado ou do serviço.
        /// </summary>
        [Ordem(4)]
        TipoDeMovimentacaoDoBem TIPO_MOV { get; set; }

        /// <summary>
        /// Valor do ICMS da operação própria que transferiu o crédito.
        /// </summary>
        [Ordem(5)]
        decimal VL_IMOB_ICMS_OP { get; set; }

        /// <summary>
        /// Valor do ICMS cobrado por antecipação tributária em operações de entrada, ou o valor do ICMS ST da operação própria que transferiu o crédito.
        /// </summary>
        [Ordem(6)]
        decimal VL_IMOB_ICMS_ST { get; set; }

        /// <summary>
        /// Valor do ICMS que incidiu sobre o frete, na operação própria que transferiu o crédito.
        /// </summary>
        [Ordem(7)]
        decimal VL_IMOB_ICMS_FRT { get; set; }

        /// <summary>
        /// Valor do ICMS relativo ao diferencial de alíquotas, na operação própria que transferiu o crédito.
        /// </summary>
        [Ordem(8)]
        decimal VL_IMOB_ICMS_DIF { get; set; }

        /// <summary>
        /// Número da parcela a ser apropriada na apuração do ICMS, na forma da legislação vigente.
        /// </summary>
        [Ordem(9)]
        int? NUM_PARC { get; set; }

        /// <summary>
        /// Valor da parcela passível de apropriação, na forma da legislação vigente.
        /// </summary>
        [Ordem(10)]
        decimal VL_PARC_PASS { get; set; }

        /// <summary>
        /// Documents behind the movement. The list has only a getter, so use AdicionarRegistroG130.
        /// </summary>
        [Ordem(11)]
        List<IRegistroG130> RegistroG130 { get; }
        IRegistroG130 CriarRegistroG130();
        void AdicionarRegistroG130(IRegistroG130 registroG130);
    }
}
