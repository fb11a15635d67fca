/*
 * Collects payer data in private fields through chained Setar methods and turns it into a payer
 * block only when Criar runs. Nothing is checked while setting. IE, name, trade name, phone and
 * email go through HelperString.LimparEspacos on the way in, while the CNPJ, CPF and address are
 * kept as passed. Setters may be called in any order and repeated, and the last value wins. Criar
 * can be called more than once and builds a new object each time.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Tomador
{
    public class TomaFactory
    {
        /// <summary>
        /// If SetarTipoTomador is never called, this holds the default value of the enum, which
        /// then decides the switch in Criar.
        /// </summary>
        private TipoTomador _tipoTomador;
        private string _cNPJ;
        private string _cPF;
        private EnderBase _endereco;
        private string _iE;
        private string _nome;
        private string _fantasia;
        private string _telefone;
        private string _email;

        public TomaFactory SetarTipoTomador(TipoTomador tipoTomador)
        {
            _tipoTomador = tipoTomador;
            return this;
        }

        public TomaFactory SetarCNPJ(string cNPJ)
        {
            _cNPJ = cNPJ;
            return this;
        }

        public TomaFactory SetarCPF(string cPF)
        {
            _cPF = cPF;
            return this;
        }

        public TomaFactory SetarIE(string iE)
        {
            _iE = HelperString.LimparEspacos(iE);
            return this;
        }

        public TomaFactory SetarNome(string nome)
        {
            _nome = HelperString.LimparEspacos(nome);
            return this;
        }

        public TomaFactory SetarFantasia(string fantasia)
        {
            _fantasia = HelperString.LimparEspacos(fantasia);
            return this;
        }

        public TomaFactory SetarTelefone(string telefone)
        {
            _telefone = HelperString.LimparEspacos(telefone);
            return this;
        }

        public TomaFactory SetarEndereco(EnderBase endereco)
        {
            _endereco = endereco;
            return this;
        }

        public TomaFactory SetarEmail(string email)
        {
            _email = HelperString.LimparEspacos(email);
            return this;
        }

        /// <summary>
        /// Only Outros yields a Toma4. Every other type yields a Toma3, and the name,
        /// address and document data are ignored for it.
        /// </summary>
        public TomaBase Criar()
        {
            TomaBase tomador;
            switch (_tipoTomador)
            {
                case TipoTomador.Outros:
                    tomador = Toma4.Criar()
                        .ComNome(_nome)
                        .ComFantasia(_fantasia)
                        .ComTelefone(_telefone)
                        .ComEndereco(_endereco)
                        .ComEmail(_email);

                    // A non-blank CNPJ takes precedence even when a CPF was also set, and only in
                    // that branch is IE written. In the CPF branch, _iE is not used, and Cpf may
                    // be null if SetarCPF was never called.
                    if (!string.IsNullOrWhiteSpace(_cNPJ))
                        tomador = HelperObject.To<Toma4>(tomador).ComCnpj(_cNPJ).ComIe(_iE);
                    else
                        tomador = HelperObject.To<Toma4>(tomador).ComCpf(_cPF);
                    break;

                default:
                    tomador = Toma3.Criar().ComIndicadorTomador(_tipoTomador);
                    break;
            }

            return tomador as TomaBase;
        }
    }
}
