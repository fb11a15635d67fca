/*
 * Insurance-type option for the MDF-e issuer: fixed code 1, full and short descriptions, and
 * always valid, so it needs no further input.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class EmitenteMDFe : TipoSeguro
    {
        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "Emitente MDF-e"; }
	    }
    
	    public override string DescricaoLista
	    {
		    get { return "Emitente"; }
	    }
    
	    public override bool Valido
	    {
		    get { return true; }
	    }
    }
}
