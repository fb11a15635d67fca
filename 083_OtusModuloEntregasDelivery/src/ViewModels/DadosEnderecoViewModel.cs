/*
 * Edits a delivery address, holding each field as a bindable property backed by an EnderecoDto.
 * Values come in through ProjectedAsPartialViewModel and go back out through AtualizarDto, so the
 * DTO changes only when AtualizarDto runs. The CEP search looks the postal code up through a
 * service built in the constructor and fills street, neighbourhood and municipality; any failure
 * is shown and clears the CEP. The municipality can also be picked from a list view, and its name
 * is mirrored into MunicipioDescricao, the property the required-field rule checks.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;

namespace Otus.Modulo.EntregasDelivery.ViewModels
{
    public class DadosEnderecoViewModel : ViewModelPartialBase<EnderecoDto>
    {
        private readonly IConsultaCepService _consultaCepService;

        public DadosEnderecoViewModel(EnderecoDto dto)
            : base(dto)
        {
            // Picking from the municipality list writes straight into Municipio, whose setter then
            // refreshes MunicipioDescricao.
            BuscarMunicipioCommandParameter = new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView", (municipio) => Municipio = municipio, true);
            PesquisarCepCommand = new DelegateCommand(PesquisarCep);

            ConsultaCepServiceFactory.SetCurrent(new ConsultaViaCepServiceFactory());
            ConsultaCepServiceFactory.SetWebProxy(DadosSistema.ObterProxy());
            // Called after SetCurrent and SetWebProxy, so the service is made once both are in
            // place, and it is reused for every search.
            _consultaCepService = ConsultaCepServiceFactory.Create();
        }

        /// <summary>
        /// Accents are stripped from the typed CEP before the lookup. The catch also receives the
        /// exception OnConsultouCepEvent throws for an invalid or unknown CEP, so that case also
        /// ends with the error shown and Cep cleared, leaving the other fields untouched.
        /// </summary>
        private void PesquisarCep()
        {
            try
            {
                OnConsultouCepEvent(_consultaCepService.ObterCep(HelperString.RemoveDiacritics(Cep)));
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);

                Cep = string.Empty;
            }
        }

        private void OnConsultouCepEvent(CepInfo cepInfo)
        {
            // A CepInvalido result means the lookup found nothing; throwing here hands control
            // back to the catch in PesquisarCep.
            if (HelperObject.Is<CepInvalido>(cepInfo))
            {
                throw new Exception("CEP inválido ou não encontrado.");
            }

            Logradouro = cepInfo.Logradouro;
            Bairro = cepInfo.Bairro;
            // A new MunicipioDto is built from the lookup result; municipality and country names
            // become empty strings when null, while the state name is copied as is.
            Municipio = new MunicipioDto
            {
                Nome = cepInfo.Municipio.Nome.ToStringEmptyWhenNull(),
                CodigoIbge = cepInfo.Municipio.CodigoIbge,
                UF = new UFDto
                {
                    Nome = cepInfo.Municipio.Uf.Nome,
                    Sigla = cepInfo.Municipio.Uf.Sigla,
                    CodigoIbge = cepInfo.Municipio.Uf.CodigoIbge,
                    Pais = new PaisDto
                    {
                        Nome = cepInfo.Municipio.Uf.Pais.Nome.ToStringEmptyWhenNull(),
                        CodigoBacen = cepInfo.Municipio.Uf.Pais.CodigoBacen
                    }
                }
            };

            // The flag only moves to true here, when the lookup returned a street; a lookup
            // without a street keeps whatever value the flag already had.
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

        /// <summary>
        /// Municipio is assigned last, and its setter fills MunicipioDescricao from the DTO's
        /// municipality name.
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
        /// Writes the fields onto the object passed in; the reference itself is not replaced. The
        /// argument must be an EnderecoDto, otherwise the as-cast gives null and the first
        /// assignment throws.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var enderecoDto = dto as EnderecoDto;

            enderecoDto.Bairro = Bairro;
            enderecoDto.Cep = Cep;
            enderecoDto.Numero = Numero;
            enderecoDto.Logradouro = Logradouro;
            enderecoDto.Complemento = Complemento;
            enderecoDto.Municipio = Municipio;
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo 'Logradouro' é obrigatório")]
        public string Logradouro
        {
            get { return GetProperty(() => Logradouro); }
            set { SetProperty(() => Logradouro, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo 'CEP' é obrigatório")]
        public string Cep
        {
            get { return GetProperty(() => Cep); }
            set { SetProperty(() => Cep, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo 'Número' é obrigatório")]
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

        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo 'Bairro' é obrigatório")]
        public string Bairro
        {
            get { return GetProperty(() => Bairro); }
            set { SetProperty(() => Bairro, value); }
        }

        public MunicipioDto Municipio
        {
            get { return GetProperty(() => Municipio); }
            set
            {
                // The callback copies the name into MunicipioDescricao; a null municipality gives
                // a null description, which the Required rule on that property then reports.
                SetProperty(() => Municipio, value, () =>
                {
                    MunicipioDescricao = Municipio?.Nome;
                });
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Município' é obrigatório.")]
        public string MunicipioDescricao
        {
            get { return GetProperty(() => MunicipioDescricao); }
            set { SetProperty(() => MunicipioDescricao, value); }
        }

        public ISelecaoCommandParameter BuscarMunicipioCommandParameter { get; set; }

        public ICommand PesquisarCepCommand { get; set; }

        /// <summary>
        /// Base cleanup runs first; clearing Municipio afterwards also clears MunicipioDescricao
        /// through its setter.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            BuscarMunicipioCommandParameter = null;
            Municipio = null;
        }
    }
}
