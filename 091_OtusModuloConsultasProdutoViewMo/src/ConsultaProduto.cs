/*
 * Holds one product's stored fiscal data (the Dto "Base" values) next to the values reported for
 * it under the "Api" names, as bindable properties for a WPF view. Each Api setter raises change
 * notification through DevExpress BindableBase and writes the same value into Dto, so the Dto
 * carries what was last set. PossuiDivergencia compares the two sides field by field.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;

namespace Otus.Modulo.ConsultasProduto.ViewModels
{
    public class ConsultaProduto : BindableBase
    {
        /// <summary>
        /// Leaves Dto unset, and the Api setters write into Dto, so Dto must be assigned before any
        /// of them is used.
        /// </summary>
        public ConsultaProduto()
        {
        }

        /// <summary>
        /// The string Api properties start as null, so setting them to empty counts as a change:
        /// the callback fires and the matching Dto field is cleared too. The decimal ones start at
        /// 0, so setting 0 is no change, and their Dto fields keep whatever the DTO arrived with.
        /// </summary>
        public ConsultaProduto(ConsultaProdutoDto consultaProduto)
        {
            Dto = consultaProduto;

            NcmApi = string.Empty;
            CfopApi = string.Empty;
            CestApi = string.Empty;
            CstIcmsApi = string.Empty;
            AliquotaIcmsApi = 0;
            CstPisApi = string.Empty;
            AliquotaPisApi = 0;
            CstCofinsApi = string.Empty;
            AliquotaCofinsApi = 0;
        }

        public ConsultaProdutoDto Dto { get; set; }

        public string NcmApi
        {
            get { return GetProperty(() => NcmApi); }
            set { SetProperty(() => NcmApi, value, () => Dto.NcmApi = value); }
        }

        public string CfopApi
        {
            get { return GetProperty(() => CfopApi); }
            set { SetProperty(() => CfopApi, value, () => Dto.CfopApi = value); }
        }

        public string CestApi
        {
            get { return GetProperty(() => CestApi); }
            set { SetProperty(() => CestApi, value, () => Dto.CestApi = value); }
        }

        public string CstIcmsApi
        {
            get { return GetProperty(() => CstIcmsApi); }
            // The view keeps CST codes as text, but the DTO stores them as integers, so the value
            // goes through ToInt on write.
            set { SetProperty(() => CstIcmsApi, value, () => Dto.CstIcmsApi = value.ToInt()); }
        }

        public decimal AliquotaIcmsApi
        {
            get { return GetProperty(() => AliquotaIcmsApi); }
            set { SetProperty(() => AliquotaIcmsApi, value, () => Dto.AliquotaIcmsApi = value); }
        }

        public string CstPisApi
        {
            get { return GetProperty(() => CstPisApi); }
            set { SetProperty(() => CstPisApi, value, () => Dto.CstPisApi = value.ToInt()); }
        }

        public decimal AliquotaPisApi
        {
            get { return GetProperty(() => AliquotaPisApi); }
            set { SetProperty(() => AliquotaPisApi, value, () => Dto.AliquotaPisApi = value); }
        }

        public string CstCofinsApi
        {
            get { return GetProperty(() => CstCofinsApi); }
            set { SetProperty(() => CstCofinsApi, value, () => Dto.CstCofinsApi = value.ToInt()); }
        }

        public decimal AliquotaCofinsApi
        {
            get { return GetProperty(() => AliquotaCofinsApi); }
            set { SetProperty(() => AliquotaCofinsApi, value, () => Dto.AliquotaCofinsApi = value); }
        }

        /// <summary>
        /// Unlike the other properties, Mensagem lives only in this object and is never copied to
        /// Dto.
        /// </summary>
        public string Mensagem
        {
            get { return GetProperty(() => Mensagem); }
            set { SetProperty(() => Mensagem, value); }
        }

        public bool PossuiDivergencia
        {
            get
            {
                // Returns false only when all eleven checks match. CST codes are compared as text,
                // so a base of 60 matches "60" but not "060". The ECF tax type is looked up from
                // the API ICMS CST. The ECF rate is checked against the same API ICMS rate as the
                // ordinary ICMS rate.
                if (Dto.NcmBase == NcmApi
                    && Dto.CfopBase == CfopApi
                    && Dto.CestBase == CestApi
                    && Dto.CstIcmsBase.ToString() == CstIcmsApi
                    && Dto.AliquotaIcmsBase == AliquotaIcmsApi
                    && Dto.TributacaoEcfBase == SituacaoTributariaValueObjectService.ObterPorCodigo(CstIcmsApi.ToInt()).Tipo
                    && Dto.AliquotaIcmsEcfBase == AliquotaIcmsApi
                    && Dto.CstPisBase.ToString() == CstPisApi
                    && Dto.AliquotaPisBase == AliquotaPisApi
                    && Dto.CstCofinsBase.ToString() == CstCofinsApi
                    && Dto.AliquotaCofinsBase == AliquotaCofinsApi)
                    return false;
                return true;
            }
        }
    }
}
