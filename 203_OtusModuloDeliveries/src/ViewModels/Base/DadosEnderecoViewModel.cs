/*
 * Edits the address part of a record, backed by an EnderecoDto, and can fill the street, district
 * and municipality from a postal-code lookup. The constructor configures the shared lookup service
 * factory and creates the service that PesquisarCepCommand uses. ProjectedAsPartialViewModel
 * copies the DTO into bindable properties, and AtualizarDto writes them back as a new main address
 * on a PessoaDto. Required attributes validate the text fields, and the municipality is validated
 * through its derived description string.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Deliveries.ViewModels.Base
{
    public class DadosEnderecoViewModel : ViewModelPartialBase<EnderecoDto>
    {
        private readonly IConsultaCepService _consultaCepService;

        #region Construtores
        public DadosEnderecoViewModel(EnderecoDto dto) : base(dto)
        {
            BuscarMunicipioCommandParameter = new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView",
                municipio => Municipio = municipio, true);

            PesquisarCepCommand = new DelegateCommand(PesquisarCep);


            // The factory's current implementation and proxy are set before Create, so the service
            // created next uses the ViaCep implementation and the system proxy; these calls run on
            // every construction.
            ConsultaCepServiceFactory.SetCurrent(new ConsultaViaCepServiceFactory());
            ConsultaCepServiceFactory.SetWebProxy(DadosSistema.ObterProxy());

            _consultaCepService = ConsultaCepServiceFactory.Create();
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Any failure during lookup or mapping, including the invalid-code exception thrown by
        /// OnConsultouCepEvent, is shown to the user and clears Cep instead of propagating.
        /// </summary>
        private void PesquisarCep()
        {
            try
            {
                // Diacritics are removed from the typed code before it is passed to the lookup
                // service.
                OnConsultouCepEvent(_consultaCepService.ObterCep(HelperString.RemoveDiacritics(Cep)));
            }
            catch (System.Exception ex)
            {
                HelperException.ShowLastException(ex);
                Cep = string.Empty;
            }
        }

        private void OnConsultouCepEvent(CepInfo cepInfo)
        {
            // A CepInvalido result is turned into an exception before any field is assigned, so an
            // unknown code leaves the address unchanged apart from the Cep cleared by the caller.
            if (HelperObject.Is<CepInvalido>(cepInfo))
            {
                throw new System.Exception("CEP inválido ou não encontrado.");
            }

            Logradouro = cepInfo.Logradouro;

            Bairro = cepInfo.Bairro;

            // A new MunicipioDto is built from the lookup result. Null municipality and country
            // names become empty strings, and assigning Municipio also refreshes
            // MunicipioDescricao.
            Municipio = new MunicipioDto
            {
                Nome = HelperString.ToStringEmptyWhenNull(cepInfo.Municipio.Nome),
                CodigoIbge = cepInfo.Municipio.CodigoIbge,
                UF = new UFDto
                {
                    Nome = cepInfo.Municipio.Uf.Nome,
                    Sigla = cepInfo.Municipio.Uf.Sigla,
                    CodigoIbge = cepInfo.Municipio.Uf.CodigoIbge,
                    Pais = new PaisDto
                    {
                        Nome = HelperString.ToStringEmptyWhenNull(cepInfo.Municipio.Uf.Pais.Nome),
                        CodigoBacen = cepInfo.Municipio.Uf.Pais.CodigoBacen
                    }
                }
            };

            // InformouCepComLogradouro is only set here and only to true. A later lookup that
            // returns a blank street leaves the previous value in place.
            if (string.IsNullOrWhiteSpace(Logradouro) == false)
            {
                InformouCepComLogradouro = string.IsNullOrWhiteSpace(Logradouro) == false;
            }
        }

        public bool InformouCepComLogradouro
        {
            get => GetProperty(() => InformouCepComLogradouro);
            set => SetProperty(() => InformouCepComLogradouro, value);
        }

        /// <summary>
        /// Municipio is assigned last, and its setter derives MunicipioDescricao from the loaded
        /// municipality.
        /// </summary>
        protected override void ProjectedAsPartialViewModel()
        {
            Bairro = Dto.Bairro;
            Cep = Dto.Cep;
            Numero = Dto.Numero;
            Logradouro = Dto.Logradouro;
            Complemento = Dto.Complemento;
            Municipio = Dto.Municipio;
        }

        /// <summary>
        /// Only a PessoaDto is updated. For any other type the dto is left untouched. A fresh
        /// EnderecoDto replaces EnderecoPrincipal, and the Municipio object reference is placed in
        /// it as is.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            if (HelperObject.IsNotNull(pessoaDto))
            {
                pessoaDto.EnderecoPrincipal = new EnderecoDto
                {
                    Bairro = Bairro,
                    Cep = Cep,
                    Numero = Numero,
                    Logradouro = Logradouro,
                    Complemento = Complemento,
                    Municipio = Municipio
                };
            }
        }

        #endregion

        #region Propriedades

        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo 'Logradouro' é obrigatório")]
        public string Logradouro
        {
            get => GetProperty(() => Logradouro);
            set => SetProperty(() => Logradouro, value);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo 'CEP' é obrigatório")]
        public string Cep
        {
            get => GetProperty(() => Cep);
            set => SetProperty(() => Cep, value);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo 'Número' é obrigatório")]
        public string Numero
        {
            get => GetProperty(() => Numero);
            set => SetProperty(() => Numero, value);
        }

        public string Complemento
        {
            get => GetProperty(() => Complemento);
            set => SetProperty(() => Complemento, value);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo 'Bairro' é obrigatório")]
        public string Bairro
        {
            get => GetProperty(() => Bairro);
            set => SetProperty(() => Bairro, value);
        }

        public MunicipioDto Municipio
        {
            get => GetProperty(() => Municipio);
            // The setter's callback keeps the description in step. For example, null gives a null
            // description, and a municipality with a null Nome gives "", which fails the Required
            // check on MunicipioDescricao.
            set => SetProperty(() => Municipio, value, () => MunicipioDescricao = Municipio == null ? null : HelperString.ToStringEmptyWhenNull(Municipio.Nome));
        }

        /// <summary>
        /// Validation of the municipality happens here rather than on Municipio, so an empty or
        /// missing name reports this message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Município' é obrigatório.")]
        public string MunicipioDescricao
        {
            get => GetProperty(() => MunicipioDescricao);
            set => SetProperty(() => MunicipioDescricao, value);
        }

        public ISelecaoCommandParameter BuscarMunicipioCommandParameter { get; set; }

        public ICommand PesquisarCepCommand { get; set; }

        #endregion

        #region Destrutores
        /// <summary>
        /// The base is disposed first. Clearing Municipio afterwards also clears MunicipioDescricao
        /// through the setter callback.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            BuscarMunicipioCommandParameter = null;
            Municipio = null;
        }
        #endregion
    }
}
