/*
 * Waiter step: matches the entry's integer value against each waiter's internal code and keeps the
 * match for InformarGarcom.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MtPassoGarcom : MtPasso
    {
        private readonly IEnumerable<VendedorGarcom> _vendedores;

        public MtPassoGarcom(IEnumerable<VendedorGarcom> vendedores)
        {
            this._vendedores = vendedores;
        }

        public override string PrimeiraLinha => "VENDEDOR/GARCOM: ";
        public VendedorGarcom VendedorGarcom { get; protected set; }

        /// <summary>
        /// The entry is stored before the lookup, so SegundaLinha holds a rejected code too. A
        /// failed lookup keeps the previously chosen VendedorGarcom.
        /// </summary>
        public override void SetarSegundaLinha(string dado)
        {
            base.SetarSegundaLinha(dado);
            var vendedorGarcom = this._vendedores.FirstOrDefault(x => x.CodigoInterno == dado.ToInt());
            if (vendedorGarcom != null)
                this.VendedorGarcom = vendedorGarcom;
            else
                throw new MicroTerminalCodigoInvalidoException(dado);
        }
    }
}
