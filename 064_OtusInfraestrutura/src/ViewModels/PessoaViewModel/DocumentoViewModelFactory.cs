/*
 * Fluent builder that gathers document data through the Setar methods, each of which stores one
 * value and returns the same builder. Criar then chooses which view model to build: the plain
 * DocumentoViewModel, the legal-entity one, the foreign one or the natural-person one. Nothing is
 * checked before Criar, and strings that were never set stay null.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel
{
    public class DocumentoViewModelFactory
    {
        private bool _exigirDocumento;
        private bool _esconderRgPessoaFisica;
        private bool _solicitarAtualizarCpf;
        private bool _consumidorReservadoSistema;
        private string _documento;
        private string _ie;
        private string _rg;
        private string _cnpj;
        private string _cpf;
        private string _idEstrangeiro;
        private bool _juridica;
        private bool _isDadoRetiradajuridica;


        public DocumentoViewModelFactory SetarExigirDocumento(bool exigirDocumento)
        {
            _exigirDocumento = exigirDocumento;
            return this;
        }

        public DocumentoViewModelFactory SetarEsconderRgPessoaFisica(bool esconderRgPessoaFisica)
        {
            _esconderRgPessoaFisica = esconderRgPessoaFisica;
            return this;
        }

        public DocumentoViewModelFactory SetarSolicitarAtualizarCpf(bool solicitarAtualizarCpf)
        {
            _solicitarAtualizarCpf = solicitarAtualizarCpf;
            return this;
        }

        public DocumentoViewModelFactory SetarConsumidorReservadoSistema(bool consumidorReservadoSistema)
        {
            _consumidorReservadoSistema = consumidorReservadoSistema;
            return this;
        }

        public DocumentoViewModelFactory SetarJuridica(bool juridica)
        {
            _juridica = juridica;
            return this;
        }

        public DocumentoViewModelFactory SetarDocumento(string documento)
        {
            _documento = documento;
            return this;
        }

        public DocumentoViewModelFactory SetarCpf(string cpf)
        {
            _cpf = cpf;
            return this;
        }

        public DocumentoViewModelFactory SetarIdEstrangeiro(string idEstrangeiro)
        {
            _idEstrangeiro = idEstrangeiro;
            return this;
        }

        public DocumentoViewModelFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;
            return this;
        }

        public DocumentoViewModelFactory SetarIe(string ie)
        {
            _ie = ie;
            return this;
        }

        public DocumentoViewModelFactory SetarRg(string rg)
        {
            _rg = rg;
            return this;
        }

        public DocumentoViewModelFactory SetarDadoRetiradaJuridica(bool dadoRetirada)
        {
            _isDadoRetiradajuridica = dadoRetirada;
            return this;
        }

        public DocumentoViewModel Criar()
        {
            // Checked first: when a document is not required, a system-reserved consumer gets the
            // plain view model with no document validation. _documento may be null on this path.
            if (!_exigirDocumento && _consumidorReservadoSistema)
            {
                return new DocumentoViewModel(_documento, _consumidorReservadoSistema);
            }

            // Because of short-circuiting, _documento is read only when the consumer flag is true.
            // A null value then throws. For example, a 14-character document sets this to true,
            // while an 11-character one does not.
            var isConsumidorReservadoSistemaJuridico = _consumidorReservadoSistema && _documento.Length > 11;

            // A length over 11 means legal entity. Any of these selects it: _juridica with a
            // document of 12 or more characters, the reserved consumer case above, or the retirada
            // flag on its own. Note that the view model is built from _cnpj, not from _documento.
            if ((_juridica && _documento.Length > 11) || isConsumidorReservadoSistemaJuridico || _isDadoRetiradajuridica)
            {
                return new DocumentoJuridicaViewModel(_cnpj, _ie);
            }

            // Any non-empty foreign ID takes precedence over the CPF path.
            if (!string.IsNullOrEmpty(_idEstrangeiro))
            {
                return new DocumentoEstrangeiroViewModel(_idEstrangeiro, _ie);
            }

            // Fallback when no earlier case matched; _cpf may still be null here.
            return new DocumentoFisicaViewModel(_cpf, _consumidorReservadoSistema, _ie, _rg, _solicitarAtualizarCpf, _esconderRgPessoaFisica);
        }
    }
}
