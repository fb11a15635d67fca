/*
 * Collects the field label and text of one contributor observation and builds an ObsContItemFacade
 * from them in Criar.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ObsContItemFacadeFactory
    {
        private string _campo;
        private string _texto;

        public ObsContItemFacadeFactory SetarCampo(string campo)
        {
            // Prefix tests ignore case: "Transferencia bancaria PIX" becomes "Transferencia R$";
            // other labels are cut to 20 characters, so "Cartao de credito parcelado" becomes
            // "Cartao de credito pa", and null stays null.
            var campoLower = campo?.ToLower() ?? string.Empty;

            if (campoLower.StartsWith("transferencia bancaria"))
                _campo = "Transferencia R$";
            else if (campoLower.StartsWith("duplicata mercantil"))
                _campo = "Dup. mercantil R$";
            else
                _campo = campo?.Length > 20 ? campo.Substring(0, 20) : campo;
            
            return this;
        }

        public ObsContItemFacadeFactory SetarTexto(string texto)
        {
            _texto = texto;
            return this;
        }

        public IObsContItemFacade Criar()
        {
            return new ObsContItemFacade(_campo, _texto);
        }
    }
}
