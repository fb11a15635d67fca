/*
 * Collects one facade per ICMS group through chained setters, then builds an ICMSBaseFacade from
 * them. Each Setar method stores its argument in the matching field and returns the same factory,
 * so the calls can be chained in any order before Criar. Criar passes all twenty fields by
 * position, and any group never set is passed as null, which leaves that group empty in the
 * resulting ICMS object. The fields stay in place after Criar, so one factory can build several
 * facades that share the same group facades.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSFacadeFactory
    {
        /// <summary>
        /// Twenty fields, one per group, each null until its setter runs. Null is a valid final
        /// state here, not an error.
        /// </summary>
        private IICMS00Facade _icms00;
        private IICMS02Facade _icms02;
        private IICMS10Facade _icms10;
        private IICMS15Facade _icms15;
        private IICMS20Facade _icms20;
        private IICMS30Facade _icms30;
        private IICMS40Facade _icms40;
        private IICMS51Facade _icms51;
        private IICMS53Facade _icms53;
        private IICMS60Facade _icms60;
        private IICMS61Facade _icms61;
        private IICMS70Facade _icms70;
        private IICMS90Facade _icms90;
        private IICMSSTFacade _icmsST;
        private IICMSSN101Facade _icmsSn101;
        private IICMSSN102Facade _icmsSn102;
        private IICMSSN201Facade _icmsSn201;
        private IICMSSN202Facade _icmsSn202;
        private IICMSSN500Facade _icmsSn500;
        private IICMSSN900Facade _icmsSn900;

        /// <summary>
        /// Calling a setter again replaces the earlier value, and passing null clears the group for
        /// the next Criar.
        /// </summary>
        public ICMSFacadeFactory SetarIcms00(IICMS00Facade icms00)
        {
            _icms00 = icms00;
            return this;
        }

        public ICMSFacadeFactory SetarIcms02(IICMS02Facade icms02)
        {
            _icms02 = icms02;
            return this;
        }

        public ICMSFacadeFactory SetarIcms10(IICMS10Facade icms10)
        {
            _icms10 = icms10;
            return this;
        }

        public ICMSFacadeFactory SetarIcms15(IICMS15Facade icms15)
        {
            _icms15 = icms15;
            return this;
        }

        public ICMSFacadeFactory SetarIcms20(IICMS20Facade icms20)
        {
            _icms20 = icms20;
            return this;
        }

        public ICMSFacadeFactory SetarIcms30(IICMS30Facade icms30)
        {
            _icms30 = icms30;
            return this;
        }

        public ICMSFacadeFactory SetarIcms40(IICMS40Facade icms40)
        {
            _icms40 = icms40;
            return this;
        }

        public ICMSFacadeFactory SetarIcms51(IICMS51Facade icms51)
        {
            _icms51 = icms51;
            return this;
        }

        public ICMSFacadeFactory SetarIcms53(IICMS53Facade icms53)
        {
            _icms53 = icms53;
            return this;
        }

        public ICMSFacadeFactory SetarIcms60(IICMS60Facade icms60)
        {
            _icms60 = icms60;
            return this;
        }

        public ICMSFacadeFactory SetarIcms61(IICMS61Facade icms61)
        {
            _icms61 = icms61;
            return this;
        }

        public ICMSFacadeFactory SetarIcms70(IICMS70Facade icms70)
        {
            _icms70 = icms70;
            return this;
        }

        public ICMSFacadeFactory SetarIcms90(IICMS90Facade icms90)
        {
            _icms90 = icms90;
            return this;
        }

        public ICMSFacadeFactory SetarIcmsST(IICMSSTFacade icmsST)
        {
            _icmsST = icmsST;
            return this;
        }

        /// <summary>
        /// The Sn setters feed the IcmsSN101 through IcmsSN900 members that ICMSBaseFacade fills.
        /// </summary>
        public ICMSFacadeFactory SetarIcmsSn101(IICMSSN101Facade icmsSn101)
        {
            _icmsSn101 = icmsSn101;
            return this;
        }

        public ICMSFacadeFactory SetarIcmsSn102(IICMSSN102Facade icmsSn102)
        {
            _icmsSn102 = icmsSn102;
            return this;
        }

        public ICMSFacadeFactory SetarIcmsSn201(IICMSSN201Facade icmsSn201)
        {
            _icmsSn201 = icmsSn201;
            return this;
        }

        public ICMSFacadeFactory SetarIcmsSn202(IICMSSN202Facade icmsSn202)
        {
            _icmsSn202 = icmsSn202;
            return this;
        }

        public ICMSFacadeFactory SetarIcmsSn500(IICMSSN500Facade icmsSn500)
        {
            _icmsSn500 = icmsSn500;
            return this;
        }

        public ICMSFacadeFactory SetarIcmsSn900(IICMSSN900Facade icmsSn900)
        {
            _icmsSn900 = icmsSn900;
            return this;
        }

        /// <summary>
        /// Each call builds a new ICMSBaseFacade, which reads every group from its facade at that
        /// moment. Setters called afterwards do not change facades already built. Because every
        /// parameter has a distinct interface type, a field passed in the wrong slot fails to
        /// compile rather than mixing groups silently.
        /// </summary>
        public IICMSFacade Criar() => 
            new ICMSBaseFacade(
                _icms00,
                _icms02,
                _icms10,
                _icms15,
                _icms20,
                _icms30,
                _icms40,
                _icms51,
                _icms53,
                _icms60,
                _icms61,
                _icms70,
                _icms90,
                _icmsST,
                _icmsSn101,
                _icmsSn102,
                _icmsSn201,
                _icmsSn202,
                _icmsSn500,
                _icmsSn900
            );
    }
}
