/*
 * Address form state for binding. The constructor sets up the CEP lookup service, loads the UFs
 * sorted by name and positions UF and município on the logged company's city. Selecting a UF
 * rebuilds Municipios for that UF. PesquisarCepCommand looks the CEP up, fills Logradouro and
 * Bairro and repositions both lists; any failure is shown and clears Cep.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class Endereco : BindableBase
    {
        private readonly IConsultaCepService _consultaCepService;

        public Endereco()
        {
            // SetCurrent and SetWebProxy run before Create, so the created service uses the ViaCep
            // factory and the system proxy.
            ConsultaCepServiceFactory.SetCurrent(new ConsultaViaCepServiceFactory());
            ConsultaCepServiceFactory.SetWebProxy(DadosSistema.ObterProxy());
            _consultaCepService = ConsultaCepServiceFactory.Create();

            UFs = CriarUFs();
            UFs.Posicionar(x => x.CodigoIbge == DadosSistema.EmpresaLogada.Municipio.Uf.CodigoIbge);
            // Municipios is assigned only in ListaOnAlterouItemSelecionadoEvent, so this line
            // depends on positioning UFs on the previous line having raised that event.
            Municipios.Posicionar(x => x.CodigoIbge == DadosSistema.EmpresaLogada.Municipio.CodigoIbge);
            PesquisarCepCommand = new DelegateCommand(PesquisarCep);
        }

        private Lista<UFDto> CriarUFs()
        {
            var ufs = new Lista<UFDto>();

            // Items go in without positioning and the handler is attached only afterwards, so
            // filling the list cannot rebuild Municipios.
            ufs.AdicionarSemPosicionar(UFValueObjectService.ObterDtos().OrderBy(x => x.Nome));
            ufs.AlterouItemSelecionadoEvent += ListaOnAlterouItemSelecionadoEvent;

            return ufs;
        }

        private void ListaOnAlterouItemSelecionadoEvent(object sender, UFDto ufDto)
        {
            if (HelperObject.IsNull(Municipios))
            {
                Municipios = new Lista<MunicipioDto>();
            }

            Municipios.Limpar();
            // A new list replaces the old one through the notifying setter, and then the UF's
            // first município is selected.
            Municipios = CriarMunicipios(ufDto.CodigoIbge);
            Municipios.PosicionarNoPrimeiro();
        }

        private Lista<MunicipioDto> CriarMunicipios(int codigoIbgeUf)
        {
            var municipios = new Lista<MunicipioDto>();

            municipios.Adicionar(MunicipioValueObjectService.ObterMunicipiosPorCodigoIbgeUf(codigoIbgeUf).OrderBy(x => x.Nome));

            return municipios;
        }

        private void PesquisarCep()
        {
            try
            {
                // Cep passes through RemoveDiacritics before the lookup; a CepInvalido result
                // makes OnConsultouCepEvent throw into the catch below.
                OnConsultouCepEvent(_consultaCepService.ObterCep(HelperString.RemoveDiacritics(Cep)));
            }
            catch (System.Exception ex)
            {
                HelperException.ShowLastException(ex);
                // Any failure, whether from the service or from an invalid CEP, is shown to the
                // operator and the typed CEP is cleared.
                Cep = string.Empty;
            }
        }

        private void OnConsultouCepEvent(CepInfo cepInfo)
        {
            if (cepInfo is CepInvalido)
            {
                throw new System.Exception("CEP inválido ou não encontrado.");
            }

            Logradouro = cepInfo.Logradouro;
            Bairro = cepInfo.Bairro;
            // The UF is positioned first so that Municipios holds the CEP's UF before its
            // município is sought.
            UFs.Posicionar(x => x.CodigoIbge == cepInfo.Municipio.Uf.CodigoIbge);
            Municipios.Posicionar(x => x.CodigoIbge == cepInfo.Municipio.CodigoIbge);

            // InformouCepComLogradouro is only ever set to true here; a lookup with a blank
            // logradouro leaves its earlier value.
            if (!string.IsNullOrWhiteSpace(Logradouro))
            {
                InformouCepComLogradouro = !string.IsNullOrWhiteSpace(Logradouro);
            }
        }

        public bool InformouCepComLogradouro
        {
            get { return GetProperty(() => InformouCepComLogradouro); }
            set { SetProperty(() => InformouCepComLogradouro, value); }
        }

        public string Cep
        {
            get { return GetProperty(() => Cep); }
            set { SetProperty(() => Cep, value); }
        }

        public string Logradouro
        {
            get { return GetProperty(() => Logradouro); }
            set { SetProperty(() => Logradouro, value); }
        }

        public string Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public string Complemento
        {
            get { return GetProperty(() => Complemento); }
            set { SetProperty(() => Complemento, value); }
        }

        public string Bairro
        {
            get { return GetProperty(() => Bairro); }
            set { SetProperty(() => Bairro, value); }
        }

        public Lista<UFDto> UFs { get; set; }

        public Lista<MunicipioDto> Municipios
        {
            get { return GetProperty(() => Municipios); }
            set { SetProperty(() => Municipios, value); }
        }

        public ICommand PesquisarCepCommand { get; set; }

        /// <summary>
        /// Complemento is not required; CEP, logradouro, número and bairro must be non-empty and a
        /// município selected.
        /// </summary>
        public bool Preenchido
        {
            get
            {
                return
                    !HelperString.IsNullOrEmpty(this.Cep) &&
                    !HelperString.IsNullOrEmpty(this.Logradouro) &&
                    !HelperString.IsNullOrEmpty(this.Numero) &&
                    !HelperString.IsNullOrEmpty(this.Bairro) &&
                    this.Municipios.PossuiItemSelecionado;
            }
        }

        /// <summary>
        /// Example: "Rua A", "10", empty Complemento, "Centro", município "Cidade" in "SP", Cep
        /// "12345678" gives "Rua A, 10  Centro Cidade-SP 12345678", with a double space where
        /// Complemento is empty.
        /// </summary>
        public string EnderecoToText
        {
            get
            {
                return $"{Logradouro}, {Numero} {Complemento} {Bairro} " + $"{Municipios?.ItemSelecionado?.Nome}-{Municipios?.ItemSelecionado?.UF.Sigla} {Cep}";
            }
        }

        /// <summary>
        /// Only the text fields are cleared; UF, município and InformouCepComLogradouro keep their
        /// values.
        /// </summary>
        public void Limpar()
        {
            Cep = string.Empty;
            Logradouro = string.Empty;
            Numero = string.Empty;
            Complemento = string.Empty;
            Bairro = string.Empty;
        }
    }
}
