/*
 * Fluent builder for the issuer group: each Setar method stores one value on the instance and
 * returns it, so calls can be chained in any order before Criar. Most string setters pass their
 * input through LimparEspacos before storing it, while SetarCnpj, SetarCrt, SetarTipoNfe and
 * SetarEnderEmit store their argument as given. Criar chooses the concrete facade by the _tipoNfe
 * flag and forwards the stored values to that EmitBaseFacade subclass, whose constructor does the
 * truncating and cleaning.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class EmitFacadeFactory
    {
        private string _cnpj;

        private string _nome;

        private string _fantasia;

        private IEnderEmitFacade _enderEmitFacade;

        private string _ie;

        private string _im;

        private string _cnae;

        private int _crt;

        /// <summary>
        /// Only EmitNfeFacade receives this value; it is dropped when Criar builds an
        /// EmitNfceFacade.
        /// </summary>
        private string _iest;

        private string _suframa;

        /// <summary>
        /// Defaults to false, so Criar builds an EmitNfceFacade unless SetarTipoNfe(true) is
        /// called.
        /// </summary>
        private bool _tipoNfe;

        public EmitFacadeFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;

            return this;
        }

        public EmitFacadeFactory SetarNome(string nome)
        {
            _nome = nome.LimparEspacos();

            return this;
        }

        public EmitFacadeFactory SetarFantasia(string fantasia)
        {
            _fantasia = fantasia.LimparEspacos();

            return this;
        }

        public EmitFacadeFactory SetarEnderEmit(IEnderEmitFacade enderEmitFacade)
        {
            _enderEmitFacade = enderEmitFacade;

            return this;
        }

        public EmitFacadeFactory SetarIe(string ie)
        {

            _ie = ie.LimparEspacos();
            return this;

        }

        public EmitFacadeFactory SetarIm(string im)
        {

            _im = im.LimparEspacos();

            return this;

        }

        public EmitFacadeFactory SetarCnae(string cnae)
        {

            _cnae = cnae.LimparEspacos();

            return this;
        }

        public EmitFacadeFactory SetarCrt(int crt)
        {

            _crt = crt;

            return this;

        }

        public EmitFacadeFactory SetarIest(string iest)
        {
            _iest = iest.LimparEspacos();

            return this;
        }

        public EmitFacadeFactory SetarTipoNfe(bool tipoNfe)
        {
            _tipoNfe = tipoNfe;

            return this;
        }

        public EmitFacadeFactory SetarSuframa(string suframa)
        {
            _suframa = suframa.LimparEspacos();

            return this;
        }

        public IEmitBaseFacade Criar()

        {

            // True yields EmitNfeFacade, which also receives _iest; false yields EmitNfceFacade
            // with the same arguments minus _iest.
            if (_tipoNfe)
            {

                return new EmitNfeFacade(_cnpj, _nome, _fantasia, _enderEmitFacade, _ie, _im, _cnae, _crt, _iest, _suframa);

            }

            return new EmitNfceFacade(_cnpj, _nome, _fantasia, _enderEmitFacade, _ie, _im, _cnae, _crt, _suframa);

        }

    }
}
