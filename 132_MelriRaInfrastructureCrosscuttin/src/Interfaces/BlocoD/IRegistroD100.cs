/*
 * Declares a D100 record as scalar fields numbered by Ordem from 2 to 25, followed by three
 * child-record members at 26 to 28. The children attach in three different ways: one D101, a
 * settable list of D190 with a factory and an add method, and a D195 sequence exposed only as
 * IEnumerable. Dates and most amounts are nullable here, while NUM_DOC is a plain long.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD
{
    public interface IRegistroD100 : IRegistro
    {
        [Ordem(2)]
        TipoDeOperacao IND_OPER { get; set; }

        [Ordem(3)]
        EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        [Ordem(4)]
        string COD_PART { get; set; }

        [Ordem(5)]
        string COD_MOD { get; set; }

        [Ordem(6)]
        SituacaoDoDocumentoFiscal COD_SIT { get; set; }

        [Ordem(7)]
        string SER { get; set; }

        [Ordem(8)]
        string SUB { get; set; }

        [Ordem(9)]
        long NUM_DOC { get; set; }

        [Ordem(10)]
        string CHV_CTE { get; set; }

        [Ordem(11)]
        DateTime? DT_DOC { get; set; }

        [Ordem(12)]
        DateTime? DT_A_P { get; set; }

        [Ordem(13)]
        TipoCte? TP_CTe { get; set; }

        [Ordem(14)]
        string CHV_CTE_REF { get; set; }

        [Ordem(15)]
        decimal? VL_DOC { get; set; }

        [Ordem(16)]
        decimal? VL_DESC { get; set; }

        [Ordem(17)]
        ModalidadeFrete? IND_FRT { get; set; }

        [Ordem(18)]
        decimal? VL_SERV { get; set; }

        [Ordem(19)]
        decimal? VL_BC_ICMS { get; set; }

        [Ordem(20)]
        decimal? VL_ICMS { get; set; }

        [Ordem(21)]
        decimal? VL_NT { get; set; }

        [Ordem(22)]
        string COD_INF { get; set; }

        [Ordem(23)]
        string COD_CTA { get; set; }

        [Ordem(24)]
        int? COD_MUN_ORIG { get; set; }

        [Ordem(25)]
        int? COD_MUN_DEST { get; set; }

        /// <summary>
        /// A single reference rather than a collection, so each D100 holds at most one D101.
        /// </summary>
        [Ordem(26)]
        IRegistroD101 RegistroD101 { get; set; }

        [Ordem(27)]
        List<IRegistroD190> RegistroD190 { get; set; }

        /// <summary>
        /// IEnumerable has no Add, so new D195 entries go through AdicionarRegistroD195 rather than
        /// through this property.
        /// </summary>
        [Ordem(28)]
        IEnumerable<IRegistroD195> RegistroD195 { get; set; }

        /// <summary>
        /// The factory and the add method are separate calls, and D195 has only the add method.
        /// </summary>
        IRegistroD190 CriarRegistroD190();
        void AdicionarRegistroD190(IRegistroD190 registroD190);
        void AdicionarRegistroD195(IRegistroD195 registroD195);
    }
}
