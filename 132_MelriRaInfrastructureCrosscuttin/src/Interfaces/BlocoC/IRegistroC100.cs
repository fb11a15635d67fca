/*
 * Declares record C100, one document's header fields plus the records nested under it. IND_OPER,
 * IND_EMIT, COD_SIT, NUM_DOC and DT_DOC are non-nullable. DT_E_S, the payment and freight enums
 * and every amount from VL_DOC to VL_COFINS_ST are nullable, so an unknown value stays empty
 * instead of becoming 0. C101, C130, C140 and C160 are single records made by void Criar methods.
 * C110, C120, C165, C170, C190 and C195 are lists with Criar and Adicionar pairs.
 */
using System;
using System.Collections.Generic;
using Enum = MelriRa.Infrastructure.Crosscutting.Enum;
using File = MelriRa.Infrastructure.Crosscutting.File;
using Interfaces = MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    // REGISTRO C100: DOCUMENTO – NOTA FISCAL (CÓDIGOS 01, 1B, 04 e 55)
    public interface IRegistroC100 : File.IRegistro
    {
        Enum.TipoDeOperacao IND_OPER { get; set; }
        Crosscutting.Interfaces.EmitenteDoDocumentoFiscal IND_EMIT { get; set; }
        String COD_PART { get; set; }
        String COD_MOD { get; set; }
        Crosscutting.Interfaces.SituacaoDoDocumentoFiscal COD_SIT { get; set; }
        String SER { get; set; }
        /// <summary>
        /// Int64 lets document numbers above Int32.MaxValue (2147483647) fit.
        /// </summary>
        Int64 NUM_DOC { get; set; }
        String CHV_NFE { get; set; }
        DateTime DT_DOC { get; set; }
        DateTime? DT_E_S { get; set; }
        Decimal? VL_DOC { get; set; }
        Enum.IndicadorFormaPagamento? IND_PGTO { get; set; }
        Decimal? VL_DESC { get; set; }
        Decimal? VL_ABAT_NT { get; set; }
        Decimal? VL_MERC { get; set; }
        Enum.ModalidadeFrete? IND_FRT { get; set; }
        Decimal? VL_FRT { get; set; }
        Decimal? VL_SEG { get; set; }
        Decimal? VL_OUT_DA { get; set; }
        Decimal? VL_BC_ICMS { get; set; }
        Decimal? VL_ICMS { get; set; }
        Decimal? VL_BC_ICMS_ST { get; set; }
        Decimal? VL_ICMS_ST { get; set; }
        Decimal? VL_IPI { get; set; }
        Decimal? VL_PIS { get; set; }
        Decimal? VL_COFINS { get; set; }
        Decimal? VL_PIS_ST { get; set; }
        Decimal? VL_COFINS_ST { get; set; }

        IRegistroC101 RegistroC101 { get; set; }
        /// <summary>
        /// Returns nothing, so the C101 it produces is read back through RegistroC101; C130, C140
        /// and C160 work the same way.
        /// </summary>
        void CriarRegistroC101();

        List<IRegistroC110> RegistroC110 { get; set; }
        IRegistroC110 CriarRegistroC110();
        void AdicionarRegistroC110(IRegistroC110 registroC110);

        List<IRegistroC120> RegistroC120 { get; set; }
        IRegistroC120 CriarRegistroC120();
        void AdicionarRegistroC120(IRegistroC120 registroC120);

        IRegistroC130 RegistroC130 { get; set; }
        void CriarRegistroC130();

        IRegistroC140 RegistroC140 { get; set; }
        void CriarRegistroC140();

        IRegistroC160 RegistroC160 { get; set; }
        void CriarRegistroC160();

        List<IRegistroC165> RegistroC165 { get; set; }
        IRegistroC165 CriarRegistroC165();
        void AdicionarRegistroC165(IRegistroC165 registroC165);

        List<IRegistroC170> RegistroC170 { get; set; }
        IRegistroC170 CriarRegistroC170();
        void AdicionarRegistroC170(IRegistroC170 registroC170);

        List<IRegistroC190> RegistroC190 { get; set; }
        IRegistroC190 CriarRegistroC190();
        void AdicionarRegistroC190(IRegistroC190 registroC190);

        List<IRegistroC195> RegistroC195 { get; set; }
        IRegistroC195 CriarRegistroC195();
        void AdicionarRegistroC195(IRegistroC195 registroC195);
    }
}
